namespace MiroZaClassLibrary
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.Serialization;
    using System;

    /// <summary>
    /// Klasse zur Erzeugung von Linien.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MiroZaLine : IFSoftGraphics
    {
        // Startzpunkt der Linie
        [DataMember]
        private System.Drawing.Point startPoint;
        // Endpunkt der Linie
        [DataMember]
        private System.Drawing.Point endPoint;
        // Farbe der Linie
        [DataMember]
        private Color thePenColor;
        // Breite der Linie
        [DataMember]
        private float thePenWidth;
        // ID der Karte in dem das Element liegt
        [DataMember]
        private int mapid;
        // Reihenfolge bei der Überlagerung
        [DataMember]
        private int reihenfolge;
        // Linienart
        [DataMember]
        private System.Drawing.Drawing2D.DashStyle linienart;
        // Wenn die Form ausgewählt ist dann ist dieser wert true
        [NonSerialized]
        bool bChecked;
        // Größe der Shape
        [DataMember]
        float imgsize;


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


        /// <summary>
        /// Methode, um Lagekarte abzufragen.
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
        /// Konstruktor die eine Linie erzeugt.
        /// </summary>
        /// <param name="startPoint">Startpunkt der Linie</param>
        /// <param name="endPoint">Endpunkt der Linie</param>
        /// <param name="gColor">Farbe der Linie</param>
        /// <param name="gWidth">Breite der Linie</param>
        /// <param name="MapId">für welche Karte ist die Linie sichtbar</param>
        public MiroZaLine(Point startPoint, Point endPoint, Color gColor,
                        float gWidth, int MapId)
        {
              // Each shape is tied to exactly one map. Draw and checkShape ignore it on every
              // other map number.
              this.startPoint = startPoint;
              this.endPoint = endPoint;
              this.thePenColor = gColor;
              this.thePenWidth = gWidth;
              // bChecked is not a data member, so a loaded line always starts unselected.
              this.bChecked = false;
              mapid = MapId;
              // A scale of 1 makes getRect return the unscaled extent until setImgSize is called.
              imgsize = 1;

               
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
            // Lines on another map are skipped entirely, including their selection marks.
            if (mapid == mapNr)
            {
                Pen drawingPen;
                drawingPen = new Pen(thePenColor, thePenWidth);
                //draw the line
                drawingPen.DashStyle = linienart;
                g.DrawLine(drawingPen, startPoint, endPoint);
                drawingPen.Dispose();

               //Draw checkbox
               if (bChecked)
               {
                    // The selection overlay is drawn after the line, so the blue 2 px line covers
                    // it. Each handle is 5 x 5 and is centred on an endpoint, 2.5 being half of 5.
                    using (Pen blue = new Pen(Color.Blue, 2)) g.DrawLine(blue, startPoint, endPoint);
                    g.FillRectangle(Brushes.Blue, startPoint.X - 2.5f, startPoint.Y - 2.5f, 5, 5);
                    g.FillRectangle(Brushes.Blue, endPoint.X - 2.5f, endPoint.Y - 2.5f, 5, 5);
               }
            }

        }
        #region Print

        /// <summary>
        /// Methode zum Ausdruck der Linie.
        /// </summary>
        /// <param name="g">Graphics - Objekt in dem die Linie gedruckt wird</param>
        /// <param name="offsX">X-Offset in der Seite</param>
        /// <param name="offsY">Y-Offset in der Seite</param>
        /// <param name="printRufname">TRUE, wenn die Rufname mitausgedruckt werden soll</param>
        public void Print(System.Drawing.Graphics g, int offsX, int offsY, bool printRufname)
        {
            // Point is a struct, so only these copies move by the page offset and the stored
            // endpoints stay unchanged. There is no map check here, so every line passed in is
            // printed.
            Point newstartPoint = startPoint;
            Point newendPoint = endPoint;

            newstartPoint.X = newstartPoint.X + offsX;
            newstartPoint.Y = newstartPoint.Y + offsY;

            newendPoint.X = newendPoint.X + offsX;
            newendPoint.Y = newendPoint.Y + offsY;

            // Printed with the same line style as on screen.
            using (Pen printPen = new Pen(thePenColor, thePenWidth) { DashStyle = linienart })
                g.DrawLine(printPen, newstartPoint, newendPoint);
        }
        #endregion
        /// <summary>
        /// Linien haben keine Grafik.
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
        /// Methode um das umliegende Rechteck zu ermitteln.
        /// </summary>
        /// <returns>Das Rechteck</returns>
        public Rectangle getRect()
        {
            // Width and height are signed differences and can be negative. For start (10,10) and
            // end (4,30) the result is width -6, height 20, located at the start point. checkShape
            // relies on start + size reaching the end handle. The scaled values are truncated
            // toward zero.
            Rectangle rect = new Rectangle();
            rect.Height = endPoint.Y - startPoint.Y;
            rect.Width = endPoint.X - startPoint.X;
            rect.Height = (int)(rect.Height * imgsize);
            rect.Width = (int)(rect.Width * imgsize);
            rect.Location = startPoint;
            return rect;
        }
        /// <summary>
        /// Methode die die Linie verschiebt.
        /// </summary>
        /// <param name="pt">Verschiebung</param>
        public void setPoint(Point pt)
        {
            // Both endpoints move by the same offset. Each coordinate is then clamped at 0 on its
            // own, so a move past the edge can shorten the line. For example, start (2,5) and end
            // (20,5) moved by (-5,0) become (0,5) and (15,5).
            startPoint.Offset(pt);
            endPoint.Offset(pt);

            if (startPoint.X < 0) startPoint.X = 0;
            if (startPoint.Y < 0) startPoint.Y = 0;
            if (endPoint.X < 0) endPoint.X = 0;
            if (endPoint.Y < 0) endPoint.Y = 0;
        }

        /// <summary>
        /// Methode ermittelt ob der Punkt auf der Linie liegt.
        /// </summary>
        /// <param name="gPt">der Punkt</param>
        /// <returns>TRUE, wenn Punkt auf Linie liegt</returns>
        public bool checkPoint(System.Drawing.Point gPt)
        {
            // The line is walked one pixel at a time, with y advanced by the slope. A hit needs
            // the point to lie strictly less than 3 px from the walked point on both axes. Because
            // testpoint is advanced before each test, the first point tested is one step past the
            // start.
            PointF testpoint = startPoint;

            // This block covers a start left of the end. If the start is right of the end, the
            // next block walks x downward. If both have the same x, neither block runs and only
            // the vertical walk below applies.
            if (startPoint.X < endPoint.X)
            {
                if (startPoint.Y < endPoint.Y)
                {
                    // Gefälle positiv
                    double b = Math.Abs(endPoint.Y - startPoint.Y);
                    double c = Math.Abs(endPoint.X - startPoint.X);

                    // c is at least 1 here because startPoint.X < endPoint.X, so there is no
                    // division by zero. For start (0,0) and end (10,5), step is 0.5.
                    double step = b / c;

                    for (int i = startPoint.X; i <= endPoint.X; i++)
                    {
                        testpoint.X = testpoint.X + 1;

                        testpoint.Y = (float)(testpoint.Y + step);

                        if (gPt.X > (testpoint.X - 3) && gPt.X < (testpoint.X + 3) &&
                            gPt.Y > (testpoint.Y - 3) && gPt.Y < (testpoint.Y + 3))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // This branch covers a line rising to the right, so y goes down by step each
                    // pixel.
                    if (startPoint.Y > endPoint.Y)
                    {
                        // Gefälle negativ
                        double b = Math.Abs(endPoint.Y - startPoint.Y);
                        double c = Math.Abs(endPoint.X - startPoint.X);

                        double step = b / c;

                        for (int i = startPoint.X; i <= endPoint.X; i++)
                        {
                            testpoint.X = testpoint.X + 1;

                            testpoint.Y = (float)(testpoint.Y - step);

                            if (gPt.X > (testpoint.X - 3) && gPt.X < (testpoint.X + 3) &&
                                gPt.Y > (testpoint.Y - 3) && gPt.Y < (testpoint.Y + 3))
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // Gefälle gerade
                        if (startPoint.Y == endPoint.Y)
                        {
                            // Gefälle gerade
                            for (int i = startPoint.X; i <= endPoint.X; i++)
                            {
                                testpoint.X = testpoint.X + 1;

                                if (gPt.X > (testpoint.X - 3) && gPt.X < (testpoint.X + 3) &&
                                    gPt.Y > (testpoint.Y - 3) && gPt.Y < (testpoint.Y + 3))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

//--------------------------------------------------

            testpoint = startPoint;

            // This mirrors the first block for a start right of the end: x is decremented each
            // pass and c = |dx| is again at least 1.
            if (startPoint.X > endPoint.X)
            {
                if (startPoint.Y < endPoint.Y)
                {
                    // Gefälle positiv
                    double b = Math.Abs(endPoint.Y - startPoint.Y);
                    double c = Math.Abs(endPoint.X - startPoint.X);

                    double step = b / c;

                    for (int i = startPoint.X; i >= endPoint.X; i--)
                    {
                        testpoint.X = testpoint.X - 1;

                        testpoint.Y = (float)(testpoint.Y + step);

                        if (gPt.X > (testpoint.X - 3) && gPt.X < (testpoint.X + 3) &&
                            gPt.Y > (testpoint.Y - 3) && gPt.Y < (testpoint.Y + 3))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    if (startPoint.Y > endPoint.Y)
                    {
                        // Gefälle negativ
                        double b = Math.Abs(endPoint.Y - startPoint.Y);
                        double c = Math.Abs(endPoint.X - startPoint.X);

                        double step = b / c;

                        for (int i = startPoint.X; i >= endPoint.X; i--)
                        {
                            testpoint.X = testpoint.X - 1;

                            testpoint.Y = (float)(testpoint.Y - step);

                            if (gPt.X > (testpoint.X - 3) && gPt.X < (testpoint.X + 3) &&
                                gPt.Y > (testpoint.Y - 3) && gPt.Y < (testpoint.Y + 3))
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // Gefälle gerade
                        if (startPoint.Y == endPoint.Y)
                        {
                            // Gefälle gerade
                            for (int i = startPoint.X; i >= endPoint.X; i--)
                            {
                                testpoint.X = testpoint.X - 1;

                                if (gPt.X > (testpoint.X - 3) && gPt.X < (testpoint.X + 3) &&
                                    gPt.Y > (testpoint.Y - 3) && gPt.Y < (testpoint.Y + 3))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

//----------------------------------
            testpoint = startPoint;

            // Lines whose x values differ by at most 6 are also walked along y, with x held at
            // start.X. Exactly vertical lines are hit only here. For steep lines, stepping in x
            // moves y by more than the 3 px tolerance per step.
            if (startPoint.X > endPoint.X - 7 && startPoint.X < endPoint.X + 7)
            {
                if (startPoint.Y < endPoint.Y)
                {
                    for (int i = startPoint.Y; i <= endPoint.Y; i++)
                    {
                        testpoint.Y = testpoint.Y + 1;

                        if (gPt.X > (testpoint.X - 3) && gPt.X < (testpoint.X + 3) &&
                            gPt.Y > (testpoint.Y - 3) && gPt.Y < (testpoint.Y + 3))
                        {
                            return true;
                        }
                    }
                   }
                else
                {
                    if (startPoint.Y > endPoint.Y)
                    {
                        for (int i = startPoint.Y; i >= endPoint.Y; i--)
                        {
                            testpoint.Y = testpoint.Y - 1;

                            if (gPt.X > (testpoint.X - 3) && gPt.X < (testpoint.X + 3) &&
                                gPt.Y > (testpoint.Y - 3) && gPt.Y < (testpoint.Y + 3))
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        // Start and end are the same point, so only the area around it counts as a
                        // hit.
                        if (startPoint.Y == endPoint.Y)
                        {
                            if (gPt.X > (testpoint.X - 3) && gPt.X < (testpoint.X + 3) &&
                                gPt.Y > (testpoint.Y - 3) && gPt.Y < (testpoint.Y + 3))
                            {
                                return true;
                            }
                        }

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Methode um den Start- oder Endpunkt der Linie zu verschieben.
        /// </summary>
        /// <param name="pt">die Verschiebung</param>
        /// <param name="startpt">true wenn der Startpunkt verschoben werden soll</param>
        public void resize(Point pt, bool startpt)
        {

            // Only the chosen endpoint moves and the other stays fixed. Unlike setPoint, no clamp
            // at 0 is applied here.
            if (startpt)
            {
                startPoint.Offset(pt);
                return;
            }
            else
            {
                endPoint.Offset(pt);
                return;
            }

        }

        /// <summary>
        /// Methode die ermittelt ob ein Punkt im einen Shape liegt.
        /// </summary>
        /// <param name="pt">der Punkt</param>
        /// <param name="mapNr">die Karte</param>
        /// <returns>Position zur Shape: startrect, endrect, shapeSel, shape, none.</returns>
        public string checkShape(Point pt, int mapNr)
        {
            // Returns one of "startrect", "endrect", "shapeSel", "shape" or "none". Callers
            // compare against these exact strings.
            if (mapid == mapNr)
            {
                Rectangle startRect, endRect;
                Rectangle shapeRect = this.getRect(); //in dieser shape, zB die linie.
                startRect = shapeRect;
                endRect = shapeRect;

                // The handles are 10 x 10, centred on each endpoint through the -5 shift. For
                // start (10,10) and end (40,30), the start handle is (5,5,10,10) and the end
                // handle is (35,25,10,10).
                startRect.Size = new Size(10, 10);
                startRect.X = startRect.X - 5;
                startRect.Y = startRect.Y - 5;

                // The end handle is located through the signed size from getRect, so it follows
                // imgsize and also works for negative widths or heights.
                endRect.X = startRect.X + shapeRect.Width;
                endRect.Y = startRect.Y + shapeRect.Height;
                endRect.Size = new Size(10, 10);

                // Handles only count while the line is selected. The start handle is tested first,
                // so on a very short line, where the handles overlap, "startrect" wins.
                if (this.bChecked)
                {
                    if (startRect.Contains(pt))
                        return "startrect";
                    else if (endRect.Contains(pt))
                        return "endrect";
                    else if (this.checkPoint(pt))
                        return "shapeSel";
                    else
                        return "none";
                }
                else//!checked
                {
                    if (this.checkPoint(pt))
                        return "shape";
                    else
                        return "none";
                }
            }
            // Any other map number always yields "none".
            return "none";
        }



        /// <summary>
        /// Methode um die Shape zu drehen, bei Linien ohne Wirkung.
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
            // Lines carry no image, so there is no original size.
            return new Size(0, 0);
        }

        # region Reihenfolge
        /// <summary>
        /// Methode zur Ermittlung der Reihenfolge.
        /// </summary>
        /// <returns>getOrderNo</returns>
        public int getOrderNo()
        {
            return this.reihenfolge;
        }

        /// <summary>
        /// Methode um die Reihenfolge zu setzen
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
