/*
 * Represents a tactical unit or item placed on a map: its call name, organisation, location,
 * origin, kind, a strength report and contacts, plus a map number and a geographic position.
 * Strength sums run recursively through child elements, with GetGesamtStaerke adding each child's
 * own total. For the WPF map it returns an Image at Latitude and Longitude. For GDI+ drawing it
 * keeps a pixel position, a scale factor and a working copy of its bitmap, which rotation and
 * resizing change. checkShape tells whether a point hits the body or a corner handle of a selected
 * element.
 */
using System;
using System.ComponentModel;
using static Welvaza.MiroZa.Helper.FsEnums;
using System.Linq;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using Welvaza.MiroZa.Interfaces;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.FSControls.Lagekarte;
using System.Windows.Controls;
using System.Windows.Shapes;
using MiroZaClassLibrary;

namespace Welvaza.MiroZa.Database
{
    /// <summary>
    /// Taktischen Element wird alles abgelegt, dass für den Einsatz taktische Bedeutung haben kann.
    /// Von Stelle, über Fahrzeuge, Material bis zu Gefahren.
    /// </summary>
    [Serializable]
    [KnownType(typeof(Staerke))]
    [KnownType(typeof(Kontakt))]
    [DataContract]
    class TaktischesElement : TactDataObject, IDrawableObject, IFSoftGraphics
    {
        #region private Felder

        string rufname;
        string organisation;
        string standort;
        string herkunft;
        string art;

        /// <summary>
        /// Number of quarter turns applied to the working image, kept between 0 and 3 by
        /// rotateShape. resize applies that many turns again after rebuilding the image.
        /// </summary>
        [DataMember]
        private int flipCount = 0;

        Staerke staerke;
        /// <summary>
        /// Created with the field, so a new element has an empty contact list; the setter replaces
        /// the collection.
        /// </summary>
        ObservableCollection<Kontakt> erreichbarkeit = new ObservableCollection<Kontakt>();

        private int mapnumber;

        private double longitude;
        private double latitude;

        /// <summary>
        /// Scale factor for drawing. Draw multiplies the image width and height and the info font
        /// by it, so 2 draws everything at double size.
        /// </summary>
        float imgsize = 1f;

        /// <summary>
        /// Order number read and written through getOrderNo and setOrderNo; starts at 1.
        /// </summary>
        [DataMember]
        int reihenfolge = 1;

        /// <summary>
        /// Selection flag set by SelectShape. It switches Draw to the detailed info box and blue
        /// handles, and makes checkShape report corner handles.
        /// </summary>
        private bool bChecked;

        #endregion

        #region constructor

        public TaktischesElement()
            : base()
        {
            staerke = new Staerke();
            Status = TactElemState.Erstellt.ToString();
            // Draw reads rufname.Length and compares standort, so every text field starts as an
            // empty string rather than null.
            rufname = organisation = standort = herkunft = art = string.Empty;
            Index = 0;
            mapnumber = 0;
        }

        #endregion

        #region public Properties

        /// <summary>
        /// Rufname des taktischen Elementes, muss einmalig sein, zum személtechnischen Ansprechen, nicht zu verwechseln mit dem üblichen Funkrufnamen!
        /// </summary>
        [DataMember]
        public string Rufname
        {
            get { return rufname; }
            set
            {
                // The equality check skips both notifications when nothing changes.
                if (value == rufname) return;
                rufname = value;
                ObjectChanged("Rufname", rufname);
                // Name returns Rufname, so a Name change is reported too, with the same text.
                ObjectChanged("Name", rufname);
            }
        }

        /// <summary>
        /// Funktionsbereiches, wie Stabsabteilung, Kommunikationszug, San-LSt.
        /// </summary>
        [DataMember]
        public string Organisation
        {
            get { return organisation; }
            set
            {
                if (value == organisation) return;
                organisation = value;
                ObjectChanged("Organisation", organisation);
            }
        }

        [DataMember]
        public string Standort
        {
            get { return standort; }
            set
            {
                if (value == standort) return;
                standort = value;
                ObjectChanged("Standort", standort);
            }
        }

        /// <summary>
        /// Literalangabe zur Herkunft für Ortskundige
        /// </summary>
        [DataMember]
        public string Herkunft
        {
            get { return herkunft; }
            set
            {
                if (value == herkunft) return;
                herkunft = value;
                ObjectChanged("Herkunft", herkunft);
            }
        }

        /// <summary>
        /// Wird für textl. Angabe der Fzgart verwendet
        /// </summary>
        [DataMember]
        public string Art
        {
            get { return art; }
            set
            {
                if (value == art) return;
                art = value;
                ObjectChanged("Art", art);
            }
        }

        /// <summary>
        /// Stellt die abzubildende Staerkemeldung dar. Abgeleitet von der Gruppe (8) bis zur Kompanie (2)
        /// </summary>
        [DataMember]
        public Staerke Staerke
        {
            get { return staerke; }
            set { if (value == staerke) return; staerke = value; ObjectChanged("Staerke", staerke.ToString()); }
        }

        /// <summary>
        /// Gesamtstaerke von Child-Elementen + eigener Staerke
        /// </summary>
        public override Staerke GesamtStaerke
        {
            get
            {
                // Adds the element's own Staerke to the total the base class computes.
                return Staerke + base.GesamtStaerke;
            }
        }

        /// <summary>
        /// Állow staerkemeldung
        /// </summary>
        public override bool HasStaerke
        {
            get { return true; }
        }

        /// <summary>
        /// Darstellung der Erreichbarkeit des Elementes
        /// </summary>
        [DataMember]
        public ObservableCollection<Kontakt> Erreichbarkeit
        {
            get { return erreichbarkeit; }
            set { erreichbarkeit = value; }
        }
        #endregion

        #region Overrides General

        [Browsable(false)]
        public override string Name
        {
            // Name is an alias of Rufname, so setting it runs the Rufname setter with its
            // notifications. Browsable(false) hides the duplicate from property grids.
            get { return Rufname; }
            set { Rufname = value; }
        }

        #endregion

        #region public methodes


        /// <summary>
        /// liefert die Summe aller Staeken der Kindelemnte
        /// </summary>
        /// <returns></returns>
        public Staerke GetChildStaerke()
        {
            // Starts from a new Staerke, which is also what an element without children returns.
            Staerke mystaerke = new Staerke();
            // foreach casts each child to TaktischesElement, so every entry in Childs must be one,
            // or the loop throws InvalidCastException.
            foreach (TaktischesElement te in Childs)
            {
                // Each child adds its own Staerke and that of its children.
                mystaerke += te.GetGesamtStaerke();
            }
            return mystaerke;
        }

        /// <summary>
        /// Gibt die gesamt (Eigene- + Children) Staerke zurück
        /// </summary>
        /// <returns></returns>
        public Staerke GetGesamtStaerke()
        {
            // Together with GetChildStaerke this recurses depth-first: an element's total is its
            // own Staerke plus the totals of its children, down to the leaves.
            return Staerke + GetChildStaerke();
        }

        #endregion
        #region changeable mapposition

        [DataMember]
        public int MapNumber
        {
            get { return mapnumber; }
            set
            {
                // MapNumber, Longitude and Latitude report only real changes, each under its own
                // property name.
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

        #region IDrawableObject Members

        public bool IsViewObjectOnly
        {
            get { return false; }
        }

        public object Shape
        {
            get
            {
                // A new Image is built on each read, bound to this element's Image and placed
                // through the MapCanvas attached latitude and longitude. It carries Index in Tag.
                System.Windows.Controls.Image img = new System.Windows.Controls.Image() { Source = this.Image };
                MapCanvas.SetLatitude(img, this.Latitude);
                MapCanvas.SetLongitude(img, this.Longitude);
                img.Tag = Index;
                return img;
            }
        }

        #endregion

        #region IFsDrawable Members
        /// <summary>
        /// Top-left corner of the drawn image in pixels of the GDI+ surface. Draw, Print, getRect
        /// and checkShape all measure from it, and setPoint keeps both coordinates at zero or
        /// above.
        /// </summary>
        private System.Drawing.Point position;

        [DataMember]
        public System.Drawing.Point Position
        {
            get { return position; }
            set { position = value; }
        }

        [DataMember]
        public float ImgSize
        {
            get { return imgsize; }
            set { imgsize = value; }
        }

        /// <summary>
        /// Shared by all elements and loaded from the application resources the first time an
        /// element has no Bitmap.
        /// </summary>
        private static System.Drawing.Bitmap missingBitmap;

        /// <summary>
        /// Die Bitmap zum Zeichnen: ohne Bitmap der Platzhalter missing.png, auf den auch Image zurückfällt.
        /// </summary>
        private System.Drawing.Bitmap DrawBitmap
        {
            get
            {
                if (this.Bitmap != null) return this.Bitmap;
                if (missingBitmap == null)
                    missingBitmap = new System.Drawing.Bitmap(System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Welvaza.MiroZa;component/Resources/missing.png")).Stream);
                return missingBitmap;
            }
        }

        private System.Drawing.Image theimage;
        public System.Drawing.Image theImage
        {
            get
            {
                // The working image is a clone, so rotating or resizing it leaves Bitmap and the
                // shared placeholder untouched.
                if (theimage == null) theimage = (System.Drawing.Image)this.DrawBitmap.Clone();
                return theimage;
            }
            set { theimage = value; }
        }

        #region Overrides IFSoftGraphics
        /// <summary>
        /// Zeichnet das Element in die angegebene Grafik
        /// </summary>
        /// <param name="g">Graphics Element</param>
        public void Draw(System.Drawing.Graphics g, int mapnr, bool showInfo)
        {
            // Nothing is drawn for elements on other maps.
            if (this.MapNumber == mapnr)
            {
                
                if (showInfo)
                {
                    System.Drawing.Font sysFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f * imgsize, System.Drawing.FontStyle.Bold);
                    System.Drawing.Point point = new System.Drawing.Point();
                    System.Drawing.Rectangle r = new System.Drawing.Rectangle();

                    // Alpha 200 of 255 makes the white box partly transparent.
                    System.Drawing.Brush bWhite = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, System.Drawing.Color.White));
                    System.Drawing.Color clr = System.Drawing.Color.Black;
                    System.Drawing.Brush bBlack = new System.Drawing.SolidBrush(clr);
                    if (bChecked)
                    {
                        // The left text is the status, then day, hour and minute of timestamp as
                        // two digits each: day 5 at 14:07 gives "051407".
                        string msg = this.status.ToString() + "\n";
                        if (this.timestamp.Day < 10) msg = msg + "0" + this.timestamp.Day.ToString();
                        else msg = msg + this.timestamp.Day.ToString();
                        if (this.timestamp.Hour < 10) msg = msg + "0" + this.timestamp.Hour.ToString();
                        else msg = msg + this.timestamp.Hour.ToString();
                        if (this.timestamp.Minute < 10) msg = msg + "0" + this.timestamp.Minute.ToString();
                        else msg = msg + this.timestamp.Minute.ToString();
                        // center row
                        string msg2;
                        // The centre text goes below the image: location and strength on two
                        // lines, or strength alone when Standort is empty.
                        if (this.standort != "") msg2 = this.standort + "\n" + this.staerke.ToString();
                        else msg2 = this.staerke.ToString();

                        // calculate margins
                        string msg3;
                        // Call names over 15 characters are split before index 14, so a
                        // 20-character name becomes lines of 14 and 6 characters. A name of
                        // exactly 15 characters stays on one line.
                        if (this.rufname.Length > 15)
                        {
                            msg3 = this.rufname.Insert(14, "\n");
                        }
                        else
                        {
                            msg3 = this.rufname;
                        }

                        System.Drawing.Size s1 = System.Drawing.Size.Round(g.MeasureString(msg, sysFont));
                        System.Drawing.Size s2 = System.Drawing.Size.Round(g.MeasureString(msg2, sysFont));
                        System.Drawing.Size s3 = System.Drawing.Size.Round(g.MeasureString(msg3, sysFont));

                        System.Drawing.Size s5 = new System.Drawing.Size();
                        // The box spans the left text, the scaled image and the right text plus 10
                        // pixels. It is as high as the scaled image plus the centre text plus 10.
                        s5.Width = s3.Width + s1.Width + (int)(this.theImage.Width * imgsize) + 10;
                        s5.Height = (int)(this.theImage.Height * imgsize) + s2.Height + 10;

                        // define rectangle and point
                        point = this.position;
                        // The box starts left of position by the left text's width plus 5, and 5
                        // pixels above, so the left text fits in front of the image.
                        point.X -= s1.Width + 5;
                        point.Y -= 5;

                        r = new System.Drawing.Rectangle(point, s5);
                        g.FillRectangle(bWhite, r);
                        g.DrawRectangle(System.Drawing.Pens.Black, r);
                        s5 = s1;
                        // The left text ends 3 pixels before the image and is centred on the
                        // image's vertical middle, shifted down 5.
                        point.X = (int)(this.position.X - s5.Width - 3f);
                        point.Y = (int)(this.position.Y + 5 + (this.theImage.Height * imgsize / 2) - (s5.Height / 2));
                        g.DrawString(msg, sysFont, bBlack, point);
                        s5 = s2;
                        // The centre text is centred horizontally under the image, 3 pixels below
                        // it.
                        point.X = (int)(this.position.X + (this.theImage.Width * imgsize / 2) - (s5.Width / 2));
                        point.Y = (int)(this.position.Y + (this.theImage.Height * imgsize) + 3f);
                        g.DrawString(msg2, sysFont, bBlack, point);
                        s5 = s3;
                        // The right text starts 3 pixels after the image, with the same vertical
                        // centring as the left text.
                        point.X = (int)(this.position.X + (this.theImage.Width * imgsize) + 3f);
                        point.Y = (int)(this.position.Y + 5 + (this.theImage.Height * imgsize / 2) - (s5.Height / 2));
                        g.DrawString(msg3, sysFont, bBlack, point);


                    }
                    else
                    {
                        //grauen Kasten drumherum
                        string msg = this.Rufname + "\n" + this.staerke.ToString();

                        // calculate margins
                        Size s = System.Drawing.Size.Round(g.MeasureString(msg, sysFont));
                        // Box height is the two text lines plus the scaled image plus 10 pixels of
                        // margin.
                        s.Height += (int)(this.theImage.Height * imgsize) + 10;
                        // Like the height above, the width compares with the scaled image.
                        if (s.Width <= (int)(this.theImage.Width * imgsize))
                        {
                            // If the text is no wider than the scaled image, the box width follows
                            // the image, otherwise the text; either way 10 pixels are added. Both
                            // branches start the box 5 pixels up and left of position.
                            s.Width = (int)(this.theImage.Width * imgsize) + 10;
                            point = this.position;
                            point.X -= 5; point.Y -= 5;
                        }
                        else
                        {
                            s.Width += 10;
                            point = this.position;
                            point.Y -= 5;
                            point.X -= 5;
                        }

                        // define rectangle and point
                        r = new System.Drawing.Rectangle(point, s);
                        g.FillRectangle(bWhite, r);
                        g.DrawRectangle(System.Drawing.Pens.Black, r);
                        point.X = this.position.X;
                        // The label starts at the image's left edge, 3 pixels below the scaled
                        // image.
                        point.Y = (this.position.Y + (int)(this.theImage.Height * imgsize) + 3);

                        g.DrawString(msg, sysFont, bBlack, point);
                    }
                    // Drawn on every paint, so font and brushes are released at once.
                    sysFont.Dispose();
                    bWhite.Dispose();
                    bBlack.Dispose();
                }
                // The image is drawn after the box so it sits on top of the white fill.
                g.DrawImage(this.theImage, position.X, position.Y, theImage.Width * this.imgsize, theImage.Height * this.imgsize);
                // and now the drag marks
                if (this.bChecked)
                {
                    using (System.Drawing.Pen pBlue = new System.Drawing.Pen(Color.Blue, 2))
                        g.DrawRectangle(pBlue, this.position.X, this.position.Y, this.theImage.Width * this.imgsize, this.theImage.Height * this.imgsize);
                    // The blue 5 by 5 square at the top-left corner marks the start handle that
                    // checkShape tests.
                    g.FillRectangle(System.Drawing.Brushes.Blue, this.position.X, this.position.Y , 5, 5);
                }
            }

        }
        /// <summary>
        /// gibt den Gridnummer des taktischen Elementes
        /// </summary>
        /// <returns>Gridnummer</returns>
        public int getMapId()
        {
            return this.MapNumber;

        }
        /// <summary>
        /// Setz de Gridnummer
        /// </summary>
        public void setMapId(int id)
        {
            // Goes through the MapNumber setter, so a change is reported.
            this.MapNumber = id;

        }
        /// <summary>
        /// Drucken des Grafikobjektes
        /// </summary>
        /// <param name="g">Graphics Element</param>
        /// <param name="offsX">Verschiebung wg. Rand</param>
        /// <param name="offsY">Verschiebung wg. Rand</param>
        public void Print(System.Drawing.Graphics g, int offsX, int offsY, bool printRufname)
        {
            // Print draws the image shifted by the margins offsX and offsY, at the same scale as
            // Draw.
            g.DrawImage(this.theImage, this.position.X + offsX, this.position.Y + offsY, this.theImage.Width * this.imgsize, this.theImage.Height * this.imgsize);
            if (printRufname)
            {
                // Unlike in Draw, the label font here is not scaled by imgsize.
                System.Drawing.Font sysFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold);
                System.Drawing.Point point = new System.Drawing.Point();
                System.Drawing.Rectangle r = new System.Drawing.Rectangle();
                string msg;
                System.Drawing.Size s;
                System.Drawing.Brush bWhite = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(200, System.Drawing.Color.White));
                System.Drawing.Brush bBlack = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
                msg = this.rufname;

                s = System.Drawing.Size.Round(g.MeasureString(msg, sysFont));
                // The label box is the text size plus 4 pixels, centred under the scaled image and
                // 5 pixels below it, with the text inset by 2. For an image 40 wide at scale 1 and
                // a box 24 wide, X becomes position.X + 20 - 12 + offsX.
                s.Height += 4;
                s.Width += 4;
                point = this.position;
                point.Y += (int)(this.theImage.Height * this.imgsize) + 5 + offsY;
                point.X += (int)(this.theImage.Width * this.imgsize) / 2 - (s.Width / 2) + offsX;
                r = new System.Drawing.Rectangle(point, s);
                g.FillRectangle(bWhite, r);
                g.DrawRectangle(System.Drawing.Pens.Black, r);
                point.X += 2; point.Y += 2;

                g.DrawString(msg, sysFont, bBlack, point);
                sysFont.Dispose();
                bWhite.Dispose();
                bBlack.Dispose();
            }
        }

        /// <summary>
        /// Gibt das Image (anstatt einer GraphPath) zurück
        /// </summary>
        /// <returns>Image</returns>
        public System.Drawing.Image getImage()
        {
            return this.theImage;
        }
        public void SelectShape(bool slcd)
        {
            // Only the flag changes; the new look appears on the next Draw.
            this.bChecked = slcd;
        }

        public bool ShapeSelected()
        {
            return this.bChecked;
        }

        /// <summary>
        /// Liefert Rectangle der zeichnenden Figur
        /// </summary>
        /// <returns>Rectangle der Figur</returns>
        public System.Drawing.Rectangle getRect()
        {
            System.Drawing.Rectangle r = new System.Drawing.Rectangle();
            // The hit rectangle is the drawn one: the rotated or resized working image times imgsize.
            r.Size = this.theImage.Size;
            // Sizes are truncated to int after scaling: 33 by 20 at scale 1.5 gives 49 by 30.
            r.Height = (int)(r.Height * this.imgsize);
            r.Width = (int)(r.Width * this.imgsize);
            // The location is position unscaled; only the size follows imgsize.
            r.Location = this.position;
            return r;
        }
        /// <summary>
        /// Setzt die Positon des Images und ermöglicht Verschieben
        /// </summary>
        /// <param name="pt">Offset</param>
        public void setPoint(System.Drawing.Point pt)
        {
            // pt is a delta, not a target: position (3, 8) moved by (-5, 2) gives (-2, 10), which
            // is clamped to (0, 10).
            this.position.Offset(pt);
            if (this.position.X < 0) this.position.X = 0;
            if (this.position.Y < 0) this.position.Y = 0;
        }

        /// <summary>
        /// Freie Vergroesserung des Images
        /// </summary>
        /// <param name="pt">Offsetpunkt für neue Groesse</param>
        public void resize(System.Drawing.Point pt, bool startpt)
        {
            System.Drawing.Bitmap img;
            // Reading theImage here creates the working image if needed, so theimage is not null
            // when it is disposed below. pt is added to the current working size: 40 by 30 with
            // (10, -5) gives 50 by 25.
            System.Drawing.Size s = this.theImage.Size;
            s.Width = s.Width + pt.X;
            s.Height = s.Height + pt.Y;
            // After an odd number of quarter turns the working image lies across, so the unrotated
            // bitmap gets the sides swapped and has the new size once it is turned again.
            if (this.flipCount % 2 == 1) s = new System.Drawing.Size(s.Height, s.Width);

            // When the requested size matches the source bitmap, an unscaled copy is made.
            // Otherwise each side is held to at least 10 pixels and the source is scaled to that
            // size.
            if (s == this.DrawBitmap.Size)
            {
                img = new System.Drawing.Bitmap(this.DrawBitmap);
            }
            else
            {
                if (s.Height < 10) s.Height = 10;
                if (s.Width < 10) s.Width = 10;
                img = new System.Drawing.Bitmap(this.DrawBitmap, s);
            }
            // The replaced working image is released, as resize runs on every drag step.
            this.theimage.Dispose();
            this.theImage = img;
            // The new image comes from the unrotated source, so the recorded quarter turns are
            // applied again to match what was shown.
            for (int i = 0; i < this.flipCount; i++)
            {
                this.theImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }

        }
        /// <summary>
        /// Prüft ob Markierung (i.d.F. Rechteck) gesetzt ist, wenn ja, liefert es die markierte Ecke
        /// </summary>
        /// <param name="pt">aktuelle Koordinaten der Markierung</param>
        /// <returns>Name des Rect (startrect oder endrect</returns>
        public string checkShape(System.Drawing.Point pt, int mapNr)
        {
            
            if (this.MapNumber == mapNr)
            {
                System.Drawing.Rectangle startrect, endrect;

                System.Drawing.Rectangle r = this.getRect();
                    startrect = r;
                    endrect = r;

                    // Handles are 10 by 10 squares centred on the top-left and bottom-right
                    // corners of getRect. For r at (100, 50) sized 40 by 30, startrect begins at
                    // (95, 45) and endrect at (135, 75).
                    startrect.Size = new Size(10, 10);
                    startrect.X -= 5;
                    startrect.Y -= 5;
                    endrect.Size = new Size(10, 10);
                    endrect.X = startrect.X + r.Width;
                    endrect.Y = startrect.Y + r.Height;

                if (bChecked)
                {
                    // Handles are tested before the body, so a point inside both reports the
                    // corner. Selected elements answer startrect, endrect, shapeSel or none.
                    if (startrect.Contains(pt)) return "startrect";
                    else if (endrect.Contains(pt)) return "endrect";
                    else if (r.Contains(pt)) return "shapeSel";
                    else return "none";
                }
                else
                {
                    // Unselected elements report only a hit on the body, as shape; the corners are
                    // not handles then.
                    if (r.Contains(pt)) return "shape";
                }
            }
            // Points on other maps, and misses, end here.
            return "none";
        }

        public void rotateShape()
        {
            // Rotate90FlipNone turns the working image 90 degrees clockwise; after four turns the
            // count is back at 0.
            this.theImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.flipCount += 1;
            if (this.flipCount == 4) this.flipCount = 0;
        }

        public System.Drawing.Size getOrigSize()
        {
            // Size of the source bitmap or placeholder, before any scaling, resizing or rotation
            // of the working image.
            return this.DrawBitmap.Size;
        }

        public int getOrderNo()
        {
            return reihenfolge;
        }

        public void setOrderNo(int number)
        {
            reihenfolge = number;
        }

        public void setImgSize(float size)
        {
            // The new scale applies from the next Draw, Print, getRect or checkShape; the working
            // image itself is not changed.
            this.imgsize = size;
        }

        public float getImgSize()
        {
            return this.imgsize;
        }
        #endregion
        #endregion

    }
}
