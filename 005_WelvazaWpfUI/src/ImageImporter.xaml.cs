using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Welvaza.WpfUI
{
    /// <summary>
    /// Dialog for importing an image.
    /// </summary>
    public partial class ImageImporter : Window
    {
        public ImageImporter()
        {
            // Loads ImageImporter.xaml and binds each Click attribute to the handler of that name,
            // so a handler renamed here without renaming it in the XAML breaks the build.
            InitializeComponent();
        }

        private void btnFile_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnClipboard_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnImgCompl_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnRotate_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnTopMore_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnTopLess_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnLeftMore_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnLeftLess_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnRightMore_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnRightLess_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnBottomMore_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnBottomLess_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
