namespace Welvaza.MiroZa.Database
{
  using System;
  using System.Runtime.Serialization;
  /// <summary>
  /// Drawing objects which are only used in the view
  /// They are represnted by the shape of the view object
  /// The shape of the view has to be stored in the project data too
  /// </summary>
  [Serializable()]
  [KnownType(typeof(MiroZaClassLibrary.BackGroundShape))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaLine))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaRect))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaCirc))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaImage))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaText))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaBackImage ))]
  [DataContract]
  public class ViewDrawingObject : DrawingObject
  {
    /// <summary>
    /// MiroZa internal drawable object
    /// </summary>
    protected object fsoftdrawable;

    /// <summary>
    /// The KnownType attributes on the class are what let the data contract serializer handle the
    /// shape types that this untyped member can hold.
    /// </summary>
    [DataMember]
    public object MirozaDrawable
    {
      get
      {
        return fsoftdrawable;
      }
      set
      {
        // Reference comparison on object: assigning the same instance raises no change
        // notification.
        if (value == fsoftdrawable)
        {
          return;
        }
        fsoftdrawable = value;
        OnPropertyChanged("MirozaDrawable");
      }
    }

    /// <summary>
    /// Representative for the view object only.
    /// </summary>
    public override bool IsViewObjectOnly => true;

    /// <summary>
    /// Automatic name
    /// </summary>
    public override string Name
    {
        // An empty or null stored name counts as unset, and a label is built from index and map,
        // e.g. Index 3 on map 2 gives "Zeichenelement(3) Karte 2".
        get => string.IsNullOrEmpty(base.Name) ?  "Zeichenelement"+ "(" + Index.ToString() + ") Karte " + MapNumber.ToString() : base.Name;
        set => base.Name = value;
    }

    public ViewDrawingObject()
    {
    }
  }
}
