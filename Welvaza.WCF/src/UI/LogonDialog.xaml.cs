/*
 * Code-behind of the logon window that WcfComHandler shows before hosting or joining; the handler
 * reads the window's controls directly after ShowDialog returns.
 */
using System;
using System.Windows;

namespace Welvaza.WCF.UI
{
    /// <summary>
    /// Interaction logic for LogonDialog.xaml
    /// </summary>
    public partial class LogonDialog : Window
    {
        public string Host;
        public LogonDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The localhost box is ticked here, so Host becomes "localhost" unless the user unticks
        /// it.
        /// </summary>
        public LogonDialog(string host, string name)
        {
            InitializeComponent();
            Hostname.Text = host;
            tBName.Text = name;
            tBUserName.Text = Environment.UserName;
            cbLocalhost.IsChecked = true;
        }

        /// <summary>
        /// Host is assigned only here, so it stays null after Cancel; setting DialogResult closes
        /// the modal window.
        /// </summary>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (cbLocalhost.IsChecked == true)
            {
                Host = "localhost";
            }
            else
            {
                Host = Hostname.Text;
            }
            DialogResult = true; // Close the dialog
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false; // Close the dialog
        }
    }

}
