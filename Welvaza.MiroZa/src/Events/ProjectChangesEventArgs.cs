using System;

using Welvaza.MiroZa.Database;
using static Welvaza.MiroZa.Helper.FsEnums;

namespace Welvaza.MiroZa.Events
{
    /// <summary>
    /// delegate for EventHandler bei Änderungseingang in ExecuteChange() von AppModel 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ModelChangedEventHandler(object sender, ProjectChangedEventArgs e);

    /// <summary>
    /// EventHandler bei neu hinzugefügtem Element
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void ChildChangedEventHandler(object sender, ChildChangedEventArgs e);

    /// <summary>
    /// EventHandler ausgelöst bei hinzufügen neuer FSBO Elemente in einen der Modelcollections
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void MessagesChangedEventHandler(object sender, MessagesChangedEventArgs e);

}
