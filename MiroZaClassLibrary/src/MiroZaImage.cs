/*
 * Keeps a picture on one numbered map at a top-left position with a scale factor, exposing it
 * through IFSoftGraphics for the editing surface. Hit tests and on-screen drawing run only for the
 * matching map number, whereas Print draws unconditionally at the passed offset. The pair
 * originalImage and theImage lets resize always resample from the source image while drawing,
 * getRect and checkShape use the current copy.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MiroZaClassLibrary
{
    /// <summary>
    /// The Image fields hold Bitmap instances at run time, which the data contract serializer must
    /// know about.
    /// </summary>
    [KnownTypeAttribute(typeof(System.Drawing.Bitmap))]
    [Serializable]
    [DataContract]
    public class MiroZaImage : IFSoftGraphics
    {
        /// <summary>
        /// Image actually drawn; it becomes a new scaled Bitmap after each resize.
        /// </summary>
        [DataMember]
        private Image theImage;
        /// <summary>
        /// Unmodified source for resizing, so quality does not degrade over repeated resizes.
        /// </summary>
        [DataMember]
        private Image originalImage;
        [DataMember]
        private Point thePoint;
        /// <summary>
        /// Die Karte auf der das Element angezeigt wird
        /// </summary>
        int mapid;
        /// <summary>
        /// Reihenfolge der Anzeigeelemente für den Ausdruck
        /// </summary>
        int reihenfolge;
        /// <summary>
        /// Multiplier for width and height in Draw and getRect.
        /// </summary>
        [DataMember]
        private float imgsize = 1.0F;
        /// <summary>
        /// Not a DataMember, so a loaded shape always starts unselected.
        /// </summary>
        [NonSerialized]
        private Boolean bChecked;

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

        public int getMapId()
        {
            return mapid;
        }

        public void setMapId(int id)
        {
            mapid = id;
        }

        public MiroZaImage(Image gImg, Point gPt, int MapId)
        {
            // Initially both references point to one object, which resize and rotateShape rely on.
            originalImage = theImage = gImg;
            thePoint = gPt;
            bChecked = false;
            mapid = MapId;
            imgsize = 1.0F;
        }

        public void Draw(Graphics g, int mapNr, Boolean showInfo)
        {
            if (mapid == mapNr)
            {
                // Draws only for the matching map; a selected shape also gets a blue frame and a
                // small filled square at its top-left corner.
                g.DrawImage(theImage, thePoint.X, thePoint.Y, theImage.Width * imgsize, theImage.Height * imgsize);
                if (bChecked)
                {
                    using (Pen blue = new Pen(Color.Blue, 2)) g.DrawRectangle(blue, thePoint.X, thePoint.Y, theImage.Width * imgsize, theImage.Height * imgsize);
                    g.FillRectangle(Brushes.Blue, thePoint.X, thePoint.Y, 5, 5);
                }
            }
        }

        #region IFSoftGraphics Member

        public void Print(Graphics g, int offsX, int offsY, bool printRufname)
        {
            // Draws at the current image's own pixel width and height, shifted by the offsets.
            g.DrawImage(theImage, thePoint.X + offsX, thePoint.Y + offsY, theImage.Width, theImage.Height);
        }

        public Image getImage()
        {
            return theImage;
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

        /// <summary>
        /// Hit area from the image size times imgsize, truncated, e.g. 150x80 at 0.75 gives 112x60.
        /// </summary>
        public Rectangle getRect()
        {
            Rectangle rt=new Rectangle();
            rt.Size = theImage.Size;
            rt.Height=(int)(rt.Height*imgsize);
            rt.Width=(int)(rt.Width*imgsize);
            rt.Location = thePoint;
            return rt;
        }

        /// <summary>
        /// Adds pt as a delta and clamps at zero, e.g. (5,5) moved by (-8,-2) ends at (0,3).
        /// </summary>
        public void setPoint(System.Drawing.Point pt)
        {
            thePoint.Offset(pt);
            if (thePoint.X < 0)
                thePoint.X = 0;
            if (thePoint.Y < 0)
                thePoint.Y = 0;
        }

        /// <summary>
        /// The target size is the current size plus the drag delta, floored at 10 pixels per side,
        /// e.g. 30x30 with (-25,10) becomes 10x40.
        /// </summary>
        public void resize(Point pt, Boolean startpt)
        {

            Size sz = theImage.Size;
            sz.Width += pt.X;
            sz.Height += pt.Y;
            if (sz.Height < 10)
                sz.Height = 10;
            if (sz.Width < 10)
                sz.Width = 10;
            if (originalImage != null)
            {
                Image img = new Bitmap(originalImage, sz);
                // The previous resized copy is released; the original stays.
                if (theImage != originalImage) theImage.Dispose();
                theImage = img;
            }
            else
            {
                Image img = new Bitmap(theImage, sz);
                theImage = img;
            }
        }

        /// <summary>
        /// Selected shapes expose two 10x10 handles centred on the top-left and bottom-right
        /// corners; unselected shapes answer only "shape" or "none", and another map always gives
        /// "none".
        /// </summary>
        public string checkShape(Point pt, int mapNr)
        {
            if (mapid == mapNr)
            {
                Rectangle startRect;
                Rectangle shapeRect = this.getRect();
                startRect = shapeRect;

                Rectangle endRect = shapeRect;
                startRect.Size = new Size(10, 10);
                startRect.X -= 5;
                startRect.Y -= 5;
                endRect.Size = new Size(10, 10);
                endRect.X = startRect.X + shapeRect.Width;
                // E.g. a 60x30 rect at (10,10) has its end handle at (65,35) with size 10x10.
                endRect.Y = startRect.Y + shapeRect.Height;
                if (bChecked == true)
                {
                    // The order of tests lets a handle win over the body where they overlap.
                    if (startRect.Contains(pt) == true)
                        return "startrect";
                    if (endRect.Contains(pt) == true)
                        return "endrect";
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


        public void rotateShape()
        {
            theImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
            // Skipping the original when it is the same object avoids a double rotation; rotating
            // it otherwise keeps future resizes in the new orientation.
            if (originalImage != null && originalImage != theImage)
            {
                originalImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
        }

        /// <summary>
        /// Size of the source image, ignoring resizes and imgsize.
        /// </summary>
        public Size getOrigSize()
        {
            return originalImage.Size;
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
