/*
 * Holds a text string with its font, foreground and background colours and position on a numbered
 * map, and implements IFSoftGraphics so it behaves like the other placeable shapes. Its box is
 * never stored: Draw and Print measure the string with the Graphics they receive, and getRect
 * measures it on a throwaway 1x1 bitmap, so changing Text or Schriftart changes the hit area at
 * once. Members that only make sense for images are inert here: getImage returns null, resize and
 * rotateShape do nothing, and getOrigSize returns 0x0. Hit-testing offers only the top-left
 * handle.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace MiroZaClassLibrary
{
    /// <summary>
    /// Declared as known types for the data contract serializer alongside the Font member.
    /// </summary>
    [KnownTypeAttribute(typeof(System.Drawing.FontStyle))]
    [KnownTypeAttribute(typeof(System.Drawing.GraphicsUnit))]
    [Serializable]
    [DataContract]
    public class MiroZaText : IFSoftGraphics
    {

        [DataMember]
        private string theText;
        [DataMember]
        private Font theFont;
        [DataMember]
        private Point thePoint;
        [DataMember]
        private Color theColor;
        [DataMember]
        private Color backColor;
        [DataMember]
        private int mapid;
        [DataMember]
        private int reihenfolge;
        /// <summary>
        /// Scale factor; it only affects getRect here, as Draw and Print use the measured text
        /// size.
        /// </summary>
        [DataMember]
        private float imgsize = 1.0F;
        /// <summary>
        /// Selection is not serialized, so a reloaded text starts unselected.
        /// </summary>
        [NonSerialized]
        private Boolean bChecked;

        /// <summary>
        /// Die Farbe des Textes
        /// </summary>
        [Category("Darstellung")]
        [Description("Die Farbe des Textes")]
        [DataMember]
        public Color Schriftfarbe
        {
            get { return theColor; }
            set { theColor = value; }
        }

        /// <summary>
        /// Die Hintergrundfarbe des Textes
        /// </summary>
        [Category("Darstellung")]
        [Description("Die Hintergrundfarbe des Textes")]
        [DataMember]
        public Color Hintergrundfarbe
        {
            get { return backColor; }
            set { backColor = value; }
        }

        /// <summary>
        /// Reihenfolge
        /// </summary>
        [Category("Darstellung")]
        [Description("Reihenfolge")]
        [DataMember]
        public int Reihenfolge
        {
            get { return reihenfolge; }
            set { reihenfolge = value; }
        }

        /// <summary>
        /// Schriftart des Textes
        /// </summary>
        [Category("Darstellung")]
        [Description("Schriftart des Textes")]
        [DataMember]
        public Font Schriftart
        {
            get { return theFont; }
            set { theFont = value; }
        }


        /// <summary>
        /// Die Karte auf der Element angezeigt wird.
        /// </summary>
        [Category("Eigenschaften")]
        [Description("Die Karte auf der Element angezeigt wird.")]
        [DataMember]
        public int Lagekarte
        {
            get { return mapid; }
            set { mapid = value; }
        }

        /// <summary>
        /// Der angezeigte Text
        /// </summary>
        [Category("Eigenschaften")]
        [Description("Der angezeigte Text")]
        [Editor(typeof(MiroZaTextEingabeUITypeEditor), typeof(UITypeEditor))]
        [DataMember]
        public string Text
        {
            get { return theText; }
            set { theText = value; }
        }

        public int getMapId()
        {
            return mapid;
        }

        public void setMapId(int id)
        {
            mapid = id;
        }

        public MiroZaText(string gTxt, Point gPt, Font gFnt, Color gColor, int MapId)
        {
            theText = gTxt;
            thePoint = gPt;
            theFont = gFnt;
            theColor = gColor;
            // The background starts as white; Schriftfarbe comes from the caller.
            backColor = Color.White;
            bChecked = false;
            mapid = MapId;
            imgsize = 1.0F;
        }

        public void Draw(Graphics g, int mapNr, Boolean showInfo)
        {
            if (mapid == mapNr)
            {
                // The measured size is truncated to whole pixels for the background box and the
                // selection frame.
                SizeF textDim = g.MeasureString(theText, theFont);
                using (SolidBrush back = new SolidBrush(backColor)) g.FillRectangle(back, new Rectangle(thePoint.X, thePoint.Y, (int)textDim.Width, (int)textDim.Height));
                using (SolidBrush fore = new SolidBrush(theColor)) g.DrawString(theText, theFont, fore, thePoint);
                if (bChecked==true)
                {
                    using (Pen blue = new Pen(Color.Blue, 2)) g.DrawRectangle(blue, new Rectangle(thePoint.X, thePoint.Y, (int)textDim.Width, (int)textDim.Height));
                    g.FillRectangle(Brushes.Blue, thePoint.X, thePoint.Y, 5, 5);
                }
            }
        }

        #region IFSoftGraphics Member

        public void Print(Graphics g, int offsX, int offsY, bool printRufname)
        {
            Point pt = thePoint;
            pt.X += offsX;
            pt.Y += offsY;
            SizeF textDim = g.MeasureString(theText, theFont);
            // Fills the measured box with white, then draws the text over it, both shifted by the
            // offsets; this draws on any map.
            g.FillRectangle(Brushes.White, new Rectangle(thePoint.X + offsX, thePoint.Y + offsY, (int)textDim.Width, (int)textDim.Height));
            using (SolidBrush fore = new SolidBrush(theColor)) g.DrawString(theText, theFont, fore, pt);
        }

        #endregion

        #region IFSoftGraphics Member

        public System.Drawing.Image getImage()
        {
            // Text has no bitmap, so callers must handle a null result.
            return null;
        }

        #endregion

        #region IFSoftGraphics Member


        public void SelectShape(bool slcd)
        {
            bChecked = slcd;
        }

        public bool ShapeSelected()
        {
            return bChecked;
        }

        public Rectangle getRect()
        {
            Rectangle rt=new Rectangle();
            // getRect gets no Graphics from its callers, so a 1x1 bitmap supplies one just for
            // measuring and is disposed straight after.
            Bitmap tmpbmp = new Bitmap(1, 1);
            Graphics tmpg = Graphics.FromImage(tmpbmp);
            SizeF textDim = tmpg.MeasureString(theText, theFont);
            tmpg.Dispose();
            tmpbmp.Dispose();
            rt.Location = thePoint;
            rt.Height = (int)textDim.Height;
            rt.Width = (int)textDim.Width;
            // E.g. a measured 80.6x18.2 becomes 80x18, then at imgsize 1.0 stays 80x18.
            rt.Height=(int)(rt.Height*imgsize);
            rt.Width=(int)(rt.Width*imgsize);
            return rt;
        }

        public void setPoint(System.Drawing.Point pt)
        {
            // Adds pt to the position rather than replacing it, then clamps both coordinates at
            // zero, e.g. (2,9) moved by (-5,-4) gives (0,5).
            thePoint.Offset(pt);
            if (thePoint.X < 0)
                thePoint.X = 0;
            if (thePoint.Y < 0)
                thePoint.Y = 0;
        }

        /// <summary>
        /// The text size follows only from the font and the string, so resizing has no effect.
        /// </summary>
        public void resize(Point pt, Boolean startpt)
        {
        }

        /// <summary>
        /// Returns "startrect" for the 10x10 handle centred on the top-left corner, "shapeSel" or
        /// "shape" for the measured box, and "none" elsewhere or on another map.
        /// </summary>
        public string checkShape(Point pt, int mapNr)
        {
            if (mapid == mapNr)
            {
                Rectangle startRect;
                Rectangle shapeRect = this.getRect();
                startRect = shapeRect;
                startRect.Size = new Size(10, 10);
                startRect.X -= 5;
                startRect.Y -= 5;
                // Only a selected text offers the handle, and it is tested before the box, so a
                // point on the shared corner reports "startrect".
                if (bChecked == true)
                {
                    if (startRect.Contains(pt) == true)
                        return "startrect";
                    if (shapeRect.Contains(pt) == true)
                        return "shapeSel";
                    else
                        return "none";
                }
                else
                {
                    if (shapeRect.Contains(pt) == true)
                        return "shape";
                    else
                        return "none";
                }
            }
            else
                return "none";
        }

        #endregion

        #region IFSoftGraphics Member


        /// <summary>
        /// Text cannot be rotated, so this does nothing.
        /// </summary>
        public void rotateShape()
        {
        }

        public Size getOrigSize()
        {
            // Text has no source image, so a zero size is returned.
            return new Size(0, 0);
        }
        #endregion

        /// <summary>
        /// Gibt die Reihenfolge zurück.
        /// </summary>
        public int getOrderNo()
        {
            return reihenfolge;
        }

        /// <summary>
        /// Setzt die Reihenfolge
        /// </summary>
        public void setOrderNo(int number)
        {
            reihenfolge = number;
        }

        public void setImgSize(float size)
        {
            imgsize = size;
        }

        public float getImgSize()
        {
            return imgsize;
        }
    }
}
