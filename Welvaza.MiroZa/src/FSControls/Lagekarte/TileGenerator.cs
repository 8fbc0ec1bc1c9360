using System;
using System.Globalization;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Welvaza.MiroZa.FSControls.Lagekarte
{
    /// <summary>
    /// Liefert die Kacheln der OpenStreetMap-Karte: aus dem Zwischenspeicher auf der Festplatte,
    /// sonst vom Kachelserver geladen und danach dort abgelegt.
    /// </summary>
    public static class TileGenerator
    {
        #region Felder
        /// <summary>
        /// Adresse einer Kachel auf dem Kachelserver: Zoomstufe, x, y.
        /// </summary>
        private const string TileUrl = "https://tile.openstreetmap.org/{0}/{1}/{2}.png";
        private static int downloadCount;
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Ordner des Zwischenspeichers, darunter je Kachel Zoomstufe\x\y.png
        /// </summary>
        public static string CacheFolder { get; set; }

        /// <summary>
        /// Anzahl der Kacheln, die gerade geladen werden
        /// </summary>
        public static int DownloadCount
        {
            get { return downloadCount; }
        }

        /// <summary>
        /// Fortschritt der Downloads. Am Ende eines Downloads, ob erfolgreich oder nicht, wird das
        /// Ereignis ohne Ereignisdaten ausgelöst, nachdem DownloadCount gesunken ist.
        /// </summary>
        public static event EventHandler<DownloadProgressEventArgs> ImageDownloadingProgress;
        #endregion

        #region Kacheln
        /// <summary>
        /// Die Kachel x, y der Zoomstufe zoom.
        /// </summary>
        public static ImageSource GetTileImage(int zoom, int x, int y)
        {
            string file = Path.Combine(CacheFolder ?? string.Empty, zoom.ToString(CultureInfo.InvariantCulture), x.ToString(CultureInfo.InvariantCulture), y.ToString(CultureInfo.InvariantCulture) + ".png");
            if (File.Exists(file))
            {
                BitmapImage cached = new BitmapImage();
                cached.BeginInit();
                cached.CacheOption = BitmapCacheOption.OnLoad;
                cached.UriSource = new Uri(Path.GetFullPath(file));
                cached.EndInit();
                cached.Freeze();
                return cached;
            }

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(string.Format(CultureInfo.InvariantCulture, TileUrl, zoom, x, y));
            image.EndInit();
            if (!image.IsDownloading)
            {
                return image;
            }
            downloadCount++;
            image.DownloadProgress += (s, e) => Raise(e);
            image.DownloadCompleted += (s, e) =>
            {
                downloadCount--;
                Save(image, file);
                Raise(null);
            };
            image.DownloadFailed += (s, e) =>
            {
                downloadCount--;
                Raise(null);
            };
            return image;
        }

        /// <summary>
        /// Legt eine geladene Kachel im Zwischenspeicher ab; geht das nicht, wird sie beim nächsten Mal neu geladen.
        /// </summary>
        private static void Save(BitmapSource image, string file)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(image));
                using (FileStream stream = File.Create(file))
                {
                    encoder.Save(stream);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private static void Raise(DownloadProgressEventArgs e)
        {
            EventHandler<DownloadProgressEventArgs> handler = ImageDownloadingProgress;
            if (handler != null)
            {
                handler(null, e);
            }
        }
        #endregion
    }
}
