using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Welvaza.Base.Helpers
{
    /// <summary>
    /// Umwandeln und Laden von Bildern.
    /// </summary>
    public static class ImageTools
    {
        /// <summary>
        /// Wandelt eine GDI+-Bitmap in eine eingefrorene BitmapSource, die von mehreren Threads gelesen werden kann.
        /// </summary>
        public static BitmapSource BitmapSourceFromBitmap(Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }

        /// <summary>
        /// Lädt ein Bild als Bitmap, ohne die Datei gesperrt zu halten.
        /// </summary>
        public static Image ImageFromFile(string filename)
        {
            using (FileStream stream = File.OpenRead(filename))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
