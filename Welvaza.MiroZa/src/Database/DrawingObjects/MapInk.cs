using System;
using System.Globalization;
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
   class MapInk : FsBaseObject, IDrawableObject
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

        public bool IsViewObjectOnly
        {
            get { return false; }
        }

        public object Shape
        {
            get
            {
                // Like TaktischesElement, a new Path is built on every read from the stored
                // geometry, with its map position and the Index in Tag; the shape is null until
                // SetStroke has been called.
                if (geometry == null) return null;
                Path path = new Path();
                // The geometry is filled with the same black as the stroke, so the ink outline is
                // drawn as a solid shape.
                path.Data = Geometry.Parse(geometry);
                path.Stroke = Brushes.Black;
                path.StrokeThickness = 1;
                path.Fill = path.Stroke;
                MapCanvas.SetLatitude(path, Latitude);
                MapCanvas.SetLongitude(path, Longitude);
                path.Tag = Index;
                return path;
            }
        }

        /// <summary>
        /// Stores the stroke's outline relative to the top-left corner of its bounds, which is the
        /// point placed at Latitude and Longitude.
        /// </summary>
        public void SetStroke(Stroke stroke)
        {
            Stroke copy = stroke.Clone();
            Rect bounds = copy.GetBounds();
            copy.Transform(new Matrix(1, 0, 0, 1, -bounds.X, -bounds.Y), false);
            geometry = copy.GetGeometry(copy.DrawingAttributes).GetFlattenedPathGeometry().ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region members
       /// <summary>
       /// The outline as path markup, so the drawing is saved with the project.
       /// </summary>
        [DataMember]
        private string geometry;

        #endregion

        #region changeable mapposition

        private int mapnumber = 0;

        private double longitude = 0;
        private double latitude = 0;
        #endregion changeable mapposition

        #region general overrides

        public override string  Name
        {
	        // Appending the Index makes each line's name distinct; the setter takes an appended
	        // Index off again, so a Name that was read can be written back unchanged.
	        get {return base.Name + Index.ToString();} 
	        set {base.Name = value.EndsWith(Index.ToString()) ? value.Substring(0, value.Length - Index.ToString().Length) : value;} 
        }
	
        #endregion
    }
}
