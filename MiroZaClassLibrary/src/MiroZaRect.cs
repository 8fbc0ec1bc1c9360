namespace MiroZaClassLibrary
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.Serialization;
    using System;
   
    /// <summary>
    /// Klasse zur Erzeugung von rechteckige Form, erbt die Eigenschaften der Klasse 
    /// BackGroundShape.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MiroZaRect : BackGroundShape, IFSoftGraphics
    {
        //Bereich der Formen
        [DataMember]
        private System.Drawing.Rectangle rect;
        //Farbe der Linie
        [DataMember]
        private Color thePenColor;
        //Breite der Linie
        [DataMember]
        private float thePenWidth;
        // ID der Karte in dem das Element liegt
        [DataMember]
        private int mapid;
        // Reihenfolge bei der Überlagerung
        [DataMember]
        private int reihenfolge;
        //Linienart
        [DataMember]
        private System.Drawing.Drawing2D.DashStyle linienart;
        // wenn die Form selektiert ist dann ist dieser wert true
        [NonSerialized]
        bool bChecked;
        // Größe der Form
        [DataMember]
        float imgsize;

        //--------------------------Eigenschaften, die in von der Klasse importiert sind
        /// <summary>
        /// Die zu verwendende Linienfarbe.
        /// </summary>
        [System.ComponentModel.Category("Darstellung")]
        [System.ComponentModel.Description("Die Farbe des Linie")]
        [DataMember]
        public Color Linienfarbe
        {
            get
            {
                return this.thePenColor;
            }

            set
            {
                this.thePenColor = value;
            }
        }

        /// <summary>
        /// Die zu verwendende Linienbreite.
        /// </summary>
        [System.ComponentModel.Category("Darstellung")]
        [System.ComponentModel.Description("Die Breite der Linie")]
        [DataMember]
        public float Linienbreite
        {
            get
            {
                return this.thePenWidth;
            }

            set
            {
                this.thePenWidth = value;
            }
        }

        /// <summary>
        /// Die zu verwendende Linienart.
        /// </summary>
        [System.ComponentModel.Editor(typeof(DashStyleTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Darstellung")]
        [System.ComponentModel.Description("Die Linienart")]
        [DataMember]
        public DashStyle Linienart
        {
            get
            {
                return this.linienart;
            }

            set
            {
                this.linienart = value;
            }
        }

        /// <summary>
        /// Reihenfolge.
        /// </summary>
        [System.ComponentModel.Category("Eigenschaften")]
        [System.ComponentModel.Description("Reihenfolge")]
        [DataMember]
        public int Reihenfolge
        {
            get
            {
                return this.reihenfolge;
            }

            set
            {
                this.reihenfolge = value;
            }
        }

        /// <summary>
        /// Nummer der Karte in der das Element angzeigt wird.
        /// </summary>
        [System.ComponentModel.Category("Eigenschaften")]
        [System.ComponentModel.Description("Die Karte auf der Element angezeigt wird.")]
        [DataMember]
        public int Lagekarte
        {
            get
            {
                return this.mapid;
            }

            set
            {
                this.mapid = value;
            }
        }
//------------------------------------------------------------

        /// <summary>
        /// Konstruktor die eine rechteckige Form erzeugt.
        /// </summary>
        /// <param name="rect">Bereich der rechteckige Form</param>
        /// <param name="gColor">Linienfarbe der Form</param>
        /// <param name="gWidth">Linienbreite</param>
        /// <param name="MapId">Karte in der die Fomr gezeichnet wird</param>
         public MiroZaRect(System.Drawing.Rectangle rect, Color gColor, float gWidth, int MapId)
        {
            this.rect = rect;
            this.thePenColor = gColor;
            this.thePenWidth = gWidth;
            this.bChecked = false;
            this.mapid = MapId;
            imgsize = 1;
            // New shapes start white at coverage 0, which means alpha 0. The fill stays invisible
            // until Farbdeckung is raised. The property is used here so that its clamp applies.
            Farbe = System.Drawing.Color.White;
            Farbdeckung = 0;
        }
        /// <summary>
        /// Methode um Lagekarte abzufragen.
        /// </summary>
        /// <returns>Lagekarte</returns>
        public int getMapId()
        {
            return this.mapid;
        }

        /// <summary>
        /// Methode um das Lagekarte zu setzen.
        /// </summary>
        /// <param name="id"></param>
        public void setMapId(int id)
        {
            this.mapid = id;
        }

        /// <summary>
        /// Die Draw-Methode zeigt die gezeichneten Formen an. Wenn Eigenschaften gesetzt wurden,
        /// dann wird die Form verändert.
        /// </summary>
        /// <param name="g">Graphics - Objekt, wo die Linie gezeichnet werden soll</param>
        /// <param name="mapNr">Nummer der aktuellen Karte</param>
        /// <param name="showInfo">Welche Informationen angezeigt werden sollen</param>
        public void Draw(System.Drawing.Graphics g, int mapNr, bool showInfo)
        {
            if (mapid == mapNr)
            {
                Pen drawingPen;
                drawingPen = new Pen(thePenColor, thePenWidth);
                //draw the line
                drawingPen.DashStyle = linienart;
                // The fill is drawn first so the outline lies on top of it.
                using (Brush fill = FillBrush()) g.FillRectangle(fill, rect);
                g.DrawRectangle(drawingPen, rect);
                drawingPen.Dispose();
                //Draw checkbox
                if (bChecked)
                {
                    // The selection shows a blue frame, a filled 5 x 5 square at the top-left and
                    // a hollow 5 x 5 square inside the bottom-right corner. These sit where the
                    // checkShape handles are.
                    using (Pen blue = new Pen(Color.Blue, 2))
                    {
                        g.DrawRectangle(blue, rect.X, rect.Y, rect.Width, rect.Height);
                        g.FillRectangle(Brushes.Blue, rect.X, rect.Y, 5, 5);
                        g.DrawRectangle(blue, rect.X + rect.Width - 5, rect.Y + rect.Height - 5, 5, 5);
                    }
                }
            }
        }

        /// <summary>
        /// Methode zum Ausdruck.
        /// </summary>
        /// <param name="g">Graphics in dem die Form gedruckt wird</param>
        /// <param name="offsX">X-Offset in der Seite</param>
        /// <param name="offsY">Y-Offset in der Seite</param>
        /// <param name="printRufname">TRUE, wenn die Rufname mitausgedruckt werden soll</param>
        public void Print(System.Drawing.Graphics g, int offsX, int offsY, bool printRufname)
        {
            // Rectangle is a struct, so only the copy is shifted and the stored rect keeps its
            // position.
            Rectangle newrect = rect;

            newrect.Offset(offsX,offsY);
            using (Brush fill = FillBrush()) g.FillRectangle(fill, newrect);
            // Printed with the same line style as on screen.
            using (Pen printPen = new Pen(thePenColor, thePenWidth) { DashStyle = linienart })
                g.DrawRectangle(printPen, newrect);
        }

        /// <summary>
        /// Keine Grafik bei Rechtecken.
        /// </summary>
        /// <returns>null.</returns>
        public Image getImage()
        {
            return null;
        }
        
 
        /// <summary>
        /// Methode um die Shape auf "selected" zu setzen.
        /// </summary>
        /// <param name="slcd">true, wenn Form selektiert werden soll</param>
        public void SelectShape(bool slcd)
        {
            this.bChecked = slcd;
        }

        /// <summary>
        /// Methode um festzustellen ob die Form selektiert ist.
        /// </summary>
        /// <returns>true, wenn die Form selektiert ist.</returns>
        public bool ShapeSelected()
        {
            return bChecked;
        }
        
        /// <summary>
        /// Methode um das Rechteck der Form zu ermitteln.
        /// </summary>
        /// <returns>Eine Rectangle</returns>
        public Rectangle getRect()
        {
             // Only this result is scaled by imgsize. Draw, Print and checkShape use the unscaled
             // rect. For example, width 15 at scale 1.5 becomes 22 after truncation.
             Rectangle newrect = rect;
             newrect.Height = (int)(newrect.Height * imgsize);
             newrect.Width = (int)(newrect.Width * imgsize);
             return newrect;
 
        }
        /// <summary>
        /// Methode die die Form verschiebt.
        /// </summary>
        /// <param name="pt">Verschiebung</param>
        public void setPoint(Point pt)
        {
            // Only the top-left corner is clamped at 0; the size is kept.
            rect.Offset(pt);
            if (rect.X < 0) rect.X = 0;
            if (rect.Y < 0) rect.Y = 0;
        }

        /// <summary>
        /// Methode um die Größe der Shape zu ändern.
        /// </summary>
        /// <param name="pt">die Größenänderung</param>
        /// <param name="startpt">nicht verwendet bei Rechtecke</param>
        public void resize(Point pt, bool startpt)
        {
            // Resizing always grows or shrinks from the fixed top-left corner, and startpt is
            // ignored. The minimum of 10 keeps innerRect in checkShape at a width and height of
            // zero or more.
            rect.Width = rect.Width + pt.X;
            rect.Height = rect.Height + pt.Y;
            if (rect.Width < 10) rect.Width = 10;
            if (rect.Height < 10) rect.Height = 10;
        }

        /// <summary>
        /// Methode die ermittelt ob ein Punkt im einen Shape liegt.
        /// </summary>
        /// <param name="pt">der Punkt</param>
        /// <param name="mapNr">die Karte</param>
        /// <returns>Position zur Shape: startrect, endrect, shapeSel, shape, none.</returns>
        public string checkShape(Point pt, int mapNr)
        {
            // Returns "startrect", "endrect", "shapeSel", "shape" or "none", and always "none" on
            // another map.
            if (mapid == mapNr)
            {
                Rectangle startRect, endRect;
                Rectangle outerRect = rect;
                Rectangle innerRect = rect;

                startRect = rect;
                endRect = rect;

                // The handles are 10 x 10, centred on the top-left and bottom-right corners. For
                // rect (100,100,50,40), they are (95,95,10,10) and (145,135,10,10).
                startRect.Size = new Size(10, 10);
                startRect.X = startRect.X - 5;
                startRect.Y = startRect.Y - 5;

                endRect.Size = new Size(10, 10);
                endRect.X = startRect.X + rect.Width;
                endRect.Y = startRect.Y + rect.Height;

                // A hit means the point lies inside rect grown by 5 on each side but not inside
                // rect shrunk by 5, which is a band about 5 px wide around the outline. Clicks in
                // the interior miss. For rect (100,100,50,40) the outer rect is (95,95,60,50) and
                // the inner one is (105,105,40,30).
                outerRect.X = rect.X - 5;
                outerRect.Y = rect.Y - 5;
                outerRect.Width = rect.Width + 10;
                outerRect.Height = rect.Height + 10;

                innerRect.X = rect.X + 5;
                innerRect.Y = rect.Y + 5;
                // A rect under 10 px in a dimension, which the constructor allows, gives innerRect
                // a negative size. Contains is then always false, and the whole outer area counts
                // as a hit.
                innerRect.Width = rect.Width - 10;
                innerRect.Height = rect.Height - 10;
                // Handles are tested before the band and only while the shape is selected, with
                // the top-left handle winning if the handles overlap.
                if (bChecked)
                {
                    if (startRect.Contains(pt))
                        return "startrect";
                    else if (endRect.Contains(pt))
                        return "endrect";
                    else if (outerRect.Contains(pt) && !innerRect.Contains(pt))
                        return "shapeSel";
                    else return "none";
                }
                else//!checked
                {
                    if(outerRect.Contains(pt) && !innerRect.Contains(pt)) 
                        return "shape";
                    else return "none";
                }
             }
            return "none";
        }


        /// <summary>
        /// Methode die nur bei Pfeile und Multisquare verwendet wird.
        /// </summary>
        public void rotateShape()
        {
        }

        /// <summary>
        /// Methode zur Ermittlung der ursprünglichen Größe des Shapes. Bild-Eigenschaft.
        /// </summary>
        /// <returns>Größe</returns>
        public Size getOrigSize()
        {
            return new Size(0, 0);
        }

        #region Reihenfolge
        /// <summary>
        /// Methode die die Reihenfolge zurückliefert.
        /// </summary>
        /// <returns>reihenfolge</returns>
        public int getOrderNo()
        {
            return this.reihenfolge;
        }

        /// <summary>
        /// Methode zum Setzen der Reihenfolge.
        /// </summary>
        /// <param name="number">Reihenfolge-Nummer</param>
        public void setOrderNo(int number)
        {
            this.reihenfolge = number;
        }
        #endregion

        /// <summary>
        /// Methode zum Setzen der Shape - Größe.
        /// </summary>
        /// <param name="size">Größe</param>
        public void setImgSize(float size) { imgsize = size; }

        /// <summary>
        /// Methode zur Ermittlung der Shape - Größe.
        /// </summary>
        /// <returns>imgsize</returns>
        public float getImgSize() { return imgsize; }
   }
}
