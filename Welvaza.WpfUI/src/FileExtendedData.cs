using System.Windows.Media.Imaging;

namespace Welvaza.WpfUI
{
    /// <summary>
    /// Eine Bilddatei, wie sie aus dem FileExplorer gezogen wird.
    /// </summary>
    public class FileExtendedData
    {
        /// <summary>
        /// Dateiname ohne Endung.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Vollständiger Pfad der Datei.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Das Bild für WPF.
        /// </summary>
        public BitmapSource Image { get; set; }

        /// <summary>
        /// Das Bild als System.Drawing.Bitmap.
        /// </summary>
        public object Tag { get; set; }
    }
}
