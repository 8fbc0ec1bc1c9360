using Welvaza.MiroZa.Interfaces;


namespace Welvaza.MiroZa.Database
{
  using System;
  using System.Runtime.Serialization;

  /// <summary>
  /// Drawing object with a map number and a world position
  /// </summary>
  [Serializable()]
  [KnownType(typeof(MiroZaClassLibrary.BackGroundShape))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaLine))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaRect))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaCirc))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaImage))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaText))]
  [KnownType(typeof(MiroZaClassLibrary.MiroZaBackImage))]
  [DataContract]
  [KnownType(typeof(ViewDrawingObject))]
  public abstract class DrawingObject : FsBaseObject,IDrawableObject
  {
    /// <summary>
    /// Writing these fields directly skips the change notification that the properties raise.
    /// </summary>
    protected int mapnumber;
    protected double longitude;
    protected double latitude;

    /// <summary>
    /// The logical map number the drawing object is connected
    /// </summary>
    [DataMember]
    public int MapNumber
    {
      get
      {
        return mapnumber;
      }
      set
      {
        // Unchanged values return early, so listeners hear only of real changes.
        if (value == mapnumber)
        {
          return;
        }
        mapnumber = value;
        OnPropertyChanged("MapNumber");
      }
    }

    /// <summary>
    /// World Position Easting
    /// </summary>
    [DataMember]
    public double Longitude
    {
      get
      {
        return longitude;
      }
      set
      {
        // Exact double comparison: only an identical value is skipped. Any other difference,
        // however small, raises the event, and NaN never equals itself, so assigning NaN always
        // notifies.
        if (value == longitude)
        {
          return;
        }
        longitude = value;
        OnPropertyChanged("Longitude");
      }
    }

    /// <summary>
    /// World Position Northing
    /// </summary>
    [DataMember]
    public double Latitude
    {
      get
      {
        return latitude;
      }
      set
      {
        // Same rule as Longitude: exact comparison, and NaN always raises the event.
        if (value == latitude)
        {
          return;
        }
        latitude = value;
        OnPropertyChanged("Latitude");
      }
    }


    /// <summary>
    /// Drawing objects need to be revoved from the database object list before serialisation
    /// is running. To do this easily the marker objects are represented by view drawing object
    /// instances
    /// If set they will be removed automatically before the databaseobject gets serialized
    /// </summary>
    public virtual bool IsViewObjectOnly => false;

    /// <summary>
    /// Represents the shape if IFsDrawable objectr create it
    /// </summary>
    public virtual object Shape => null;

    /// <summary>
    /// Creating new object
    /// </summary>
    protected DrawingObject()
    {
    }
  }
}
