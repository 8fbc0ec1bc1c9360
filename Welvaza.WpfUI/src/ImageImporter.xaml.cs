/*
 * Lets the user load an image from a file or the clipboard, trim pixels from each edge in steps of
 * Schritt, rotate it clockwise, and then confirm. Loading through OriginalImage resets all four
 * margins to zero. Each margin or rotation change calls ShowPreview, which rebuilds CropImage from
 * the uncut image and shows it. The margins are kept apart from the image, so pixels are only cut
 * away when CropImage is read. Confirming closes the dialog only when an image is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Welvaza.Base.Helpers;

namespace Welvaza.WpfUI
{
    /// <summary>
    /// Dialog for importing an image.
    /// </summary>
    public partial class ImageImporter : Window
    {
        #region Felder
        /// <summary>
        /// So viele Pixel nimmt ein Klick auf + oder - an einem Rand weg oder gibt sie zurück.
        /// </summary>
        private const int Schritt = 10;
        private System.Drawing.Image originalImage;
        /// <summary>
        /// Pixel counts trimmed from each edge. The minus buttons clamp them at zero, but the plus
        /// buttons have no upper limit, so CropImage clamps them against the image size instead.
        /// </summary>
        private int top, left, right, bottom;
        #endregion

        public ImageImporter()
        {
            InitializeComponent();
        }

        private void btnFile_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Bilddateien (*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";
            if (ofd.ShowDialog() == true)
            {
                this.OriginalImage = ImageTools.ImageFromFile(ofd.FileName);
            }
        }

        private void btnClipboard_Click(object sender, RoutedEventArgs e)
        {
            // The WinForms clipboard is used because it returns a System.Drawing.Image, which
            // matches the type of originalImage.
            if (System.Windows.Forms.Clipboard.ContainsImage())
            {
                this.OriginalImage = System.Windows.Forms.Clipboard.GetImage();
            }
        }

        private void btnImgCompl_Click(object sender, RoutedEventArgs e)
        {
            // Import schließt nur mit einem geladenen Bild; rBMap und rBImage sagen, wofür es ist.
            if (originalImage != null)
            {
                // Setting DialogResult closes a window that was opened with ShowDialog.
                this.DialogResult = true;
            }
        }

        private void btnRotate_Click(object sender, RoutedEventArgs e)
        {
            if (originalImage == null) return;
            // Im Uhrzeigersinn: der linke Rand wird zum oberen, der obere zum rechten usw.
            originalImage = (System.Drawing.Image)originalImage.Clone();
            originalImage.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
            // Margins follow the edges they were set on. For example, top=10, left=20 becomes
            // top=20, right=10, with left and bottom taking the old bottom and right.
            int oldLeft = left;
            left = bottom;
            bottom = right;
            right = top;
            top = oldLeft;
            ShowPreview();
        }

        private void btnTopMore_Click(object sender, RoutedEventArgs e)
        {
            // Only the counter changes here. Without an image, ShowPreview just clears the
            // preview.
            top += Schritt;
            ShowPreview();
        }

        private void btnTopLess_Click(object sender, RoutedEventArgs e)
        {
            // For example, a top margin of 5 minus 10 becomes 0, not -5.
            top = Math.Max(0, top - Schritt);
            ShowPreview();
        }

        private void btnLeftMore_Click(object sender, RoutedEventArgs e)
        {
            left += Schritt;
            ShowPreview();
        }

        private void btnLeftLess_Click(object sender, RoutedEventArgs e)
        {
            left = Math.Max(0, left - Schritt);
            ShowPreview();
        }

        private void btnRightMore_Click(object sender, RoutedEventArgs e)
        {
            right += Schritt;
            ShowPreview();
        }

        private void btnRightLess_Click(object sender, RoutedEventArgs e)
        {
            right = Math.Max(0, right - Schritt);
            ShowPreview();
        }

        private void btnBottomMore_Click(object sender, RoutedEventArgs e)
        {
            bottom += Schritt;
            ShowPreview();
        }

        private void btnBottomLess_Click(object sender, RoutedEventArgs e)
        {
            bottom = Math.Max(0, bottom - Schritt);
            ShowPreview();
        }
    
        #region Bild
        /// <summary>
        /// Das zu importierende Bild; setzt die Ränder zurück und zeigt es an.
        /// </summary>
        public System.Drawing.Image OriginalImage
        {
            set
            {
                originalImage = value;
                // Margins from an earlier image are dropped so they don't cut the new one.
                top = left = right = bottom = 0;
                ShowPreview();
            }
        }

        /// <summary>
        /// Das Bild ohne die weggenommenen Ränder; mindestens ein Pixel bleibt stehen. Null ohne Bild.
        /// </summary>
        public System.Drawing.Image CropImage
        {
            get
            {
                if (originalImage == null) return null;
                // For example, with width 100, left=20 and right=30, the rectangle is x=20 and
                // width 50. With left=120, x becomes 99 and the width is Math.Max(1, -29), which
                // is 1.
                int x = Math.Min(left, originalImage.Width - 1);
                int y = Math.Min(top, originalImage.Height - 1);
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(x, y,
                    Math.Max(1, originalImage.Width - x - right), Math.Max(1, originalImage.Height - y - bottom));
                // Each read builds a new 32-bit ARGB bitmap, so repeated reads return separate
                // copies.
                return new System.Drawing.Bitmap(originalImage).Clone(rect, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }
        }

        private void ShowPreview()
        {
            System.Drawing.Image crop = CropImage;
            // The cast holds because CropImage returns the result of Bitmap.Clone.
            imgPreview.Source = crop == null ? null : ImageTools.BitmapSourceFromBitmap((System.Drawing.Bitmap)crop);
        }
        #endregion
    }
}
