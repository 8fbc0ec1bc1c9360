using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welvaza.Base.Helpers;

namespace Welvaza.WpfUI
{
    /// <summary>
    /// Zeigt Ordner und Dateien unter BasePath. Eine Bilddatei lässt sich als FileExtendedData
    /// herausziehen, etwa auf eine Karte oder in den Objekteditor.
    /// </summary>
    public partial class FileExplorer : UserControl
    {
        #region Felder
        private string basePath;
        private Point dragStart;
        #endregion

        public FileExplorer()
        {
            InitializeComponent();
            this.BasePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        #region Eigenschaften
        /// <summary>
        /// Der angezeigte Ordner; ohne Angabe der Ordner "Eigene Dokumente".
        /// </summary>
        public string BasePath
        {
            get { return basePath; }
            set
            {
                basePath = value;
                FileTree.Items.Clear();
                if (Directory.Exists(value))
                {
                    AddEntries(FileTree, new DirectoryInfo(value));
                }
            }
        }
        #endregion

        #region Baum
        /// <summary>
        /// Fügt die Unterordner und Dateien eines Ordners an. Ein Ordner erhält einen Platzhalter,
        /// der erst beim Aufklappen durch seinen Inhalt ersetzt wird.
        /// </summary>
        private static void AddEntries(ItemsControl parent, DirectoryInfo dir)
        {
            try
            {
                foreach (DirectoryInfo sub in dir.GetDirectories())
                {
                    TreeViewItem node = new TreeViewItem { Header = sub.Name, Tag = sub };
                    node.Items.Add(string.Empty);
                    parent.Items.Add(node);
                }
                foreach (FileInfo file in dir.GetFiles())
                {
                    parent.Items.Add(new TreeViewItem { Header = file.Name, Tag = file });
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Ordner ohne Leserecht bleiben leer.
            }
        }

        private void FileTree_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem node = e.OriginalSource as TreeViewItem;
            if (node != null && node.Tag is DirectoryInfo && node.Items.Count == 1 && node.Items[0] is string)
            {
                node.Items.Clear();
                AddEntries(node, (DirectoryInfo)node.Tag);
            }
        }
        #endregion

        #region Ziehen
        private void FileTree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dragStart = e.GetPosition(null);
        }

        /// <summary>
        /// Zieht die gewählte Datei heraus, sobald die Maus mit gedrückter Taste weit genug bewegt
        /// wurde. Eine Datei, die sich nicht als Bild laden lässt, wird nicht gezogen.
        /// </summary>
        private void FileTree_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Vector diff = dragStart - e.GetPosition(null);
            TreeViewItem node = FileTree.SelectedItem as TreeViewItem;
            if (e.LeftButton != MouseButtonState.Pressed || node == null || !(node.Tag is FileInfo) ||
                (Math.Abs(diff.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(diff.Y) < SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }
            FileInfo file = (FileInfo)node.Tag;
            System.Drawing.Bitmap bitmap;
            try
            {
                bitmap = (System.Drawing.Bitmap)ImageTools.ImageFromFile(file.FullName);
            }
            catch (Exception)
            {
                return;
            }
            FileExtendedData data = new FileExtendedData
            {
                Name = Path.GetFileNameWithoutExtension(file.Name),
                FullName = file.FullName,
                Image = ImageTools.BitmapSourceFromBitmap(bitmap),
                Tag = bitmap
            };
            DragDrop.DoDragDrop(FileTree, new DataObject(typeof(FileExtendedData).FullName, data), DragDropEffects.Copy);
        }
        #endregion
    }
}
