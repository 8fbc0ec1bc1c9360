using System;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
using Welvaza.MiroZa.FSControls.Lagekarte;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;

namespace Welvaza.MiroZa.Database.DrawingObjects
{
   /// <summary>
   /// Darstellung der Map InkLayer
   /// </summary>
    [Serializable]
    [DataContract]
   class MapInk : FsBaseObject
   {

        #region constructor

        public MapInk() : base()
        {
            // Name reads back with the Index appended, so this becomes "Linie" followed by the
            // index number.
            Name = "Linie";
        }
        #region Properties

        /// <summary>
        /// markiert die Verknüpfung zum Grid, also der Karte welche hier eingezeichnet wird
        /// </summary>
        [DataMember]
        public int MapNumber
        {
            get { return mapnumber; }
            set
            {
                if (value == mapnumber) return;
                mapnumber = value;
                OnPropertyChanged("MapNumber");
            }
        }

        [DataMember]
        public double Longitude
        {
            get { return longitude; }
            set
            {
                if (value == longitude) return;
                longitude = value;
                OnPropertyChanged("Longitude");
            }
        }

        [DataMember]
        public double Latitude
        {
            get { return latitude; }
            set
            {
                if (value == latitude) return;
                latitude = value;
                OnPropertyChanged("Latitude");
            }
        }
        #endregion

        #endregion
        #region IDrawableObject Members

        public object Shape
        {
            get
            {
                // The Tag is set only once, so later changes of Index are not written into an
                // existing shape.
                if (shape.Tag == null) shape.Tag = Index;
                // The shape is null until SetStroke has been called.
                return shape;
            }
        }

        public void SetStroke(Stroke stroke)
        {
            Path path = new Path();
            // The geometry is filled with the same black as the stroke, so the ink outline is
            // drawn as a solid shape.
            path.Data = stroke.GetGeometry(stroke.DrawingAttributes);
            path.Stroke = Brushes.Black;
            path.StrokeThickness = 1;
            path.Fill = path.Stroke;
            MapCanvas.SetLatitude(path, Latitude);
            MapCanvas.SetLongitude(path, Longitude);
            shape = path;

        }
        #endregion

        #region members
       /// <summary>
       /// The WPF Path is not serialized, so after deserialization SetStroke must run again before
       /// Shape can be used.
       /// </summary>
       [NonSerialized]
        private Path shape = null;

        
        #endregion

        #region changeable mapposition

        private int mapnumber = 0;

        private double longitude = 0;
        private double latitude = 0;
        #endregion changeable mapposition

        #region general overrides

        public override string  Name
        {
	        // Appending the Index makes each line's name distinct; the setter stores the value
	        // without it, so a Name that was read and written back gains a second index.
	        get {return base.Name + Index.ToString();} 
	        set {base.Name = value;} 
        }
	
        #endregion
    }
}
