using System;
using System.Windows;

namespace Welvaza.MiroZa.Events
{
  /// <summary>
  /// EventArgs to describe the changes in a unit
  /// ChildChanged event will be raised if a property in the unit has been changed
  /// Especially the state will be checked
  /// </summary>
  [Serializable]
  public class ChildChangedEventArgs : EventArgs
  {
    /// <summary>
    /// The property name
    /// </summary>
    public string PropertyName;

    /// <summary>
    /// The unit index
    /// </summary>
    public int Index;

    /// <summary>
    ///  New instance
    /// </summary>
    /// <param name="index"></param>
    /// <param name="propname"></param>
    public ChildChangedEventArgs(int index, string propname)
    {
      // Both values are stored as given. Nothing checks that the index is in range or that the
      // property name is not null.
      Index = index;
      PropertyName = propname;
    }
  }
}
