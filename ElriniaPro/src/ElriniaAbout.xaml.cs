/*
 * About window: after InitializeComponent has created tBVersion, the constructor fills it with
 * "Version " plus the four-part version of the executing assembly, and OK just closes the window.
 */
using System.Reflection;
using System.Windows;

namespace ElriniaPro
{
    /// <summary>
    /// Fenster "Über": Name und Version des Programms
    /// </summary>
    public partial class ElriniaAbout : Window
    {
        public ElriniaAbout()
        {
            InitializeComponent();
            this.tBVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
