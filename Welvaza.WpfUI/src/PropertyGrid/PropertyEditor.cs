using System.Windows;
using System.Windows.Controls;

namespace Welvaza.WpfUI.PropertyGrid
{
    /// <summary>
    /// Property editor dialog window for WPF. Shows a property grid for the provided object.
    /// </summary>
    public partial class PropertyEditor : Window
    {
        public PropertyEditor(object Object)
        {
            this.InitializeComponent();
            // Must come after InitializeComponent, because propertyGrid is null until the XAML is
            // loaded.
            this.propertyGrid.SelectedObject = Object;
        }

        // OK button click handler
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Enter also lands here because the button is IsDefault.
            this.Close();
        }
    }
}
