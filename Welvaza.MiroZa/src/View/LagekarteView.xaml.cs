/*
 * Code-behind for the map tabs. Setting ViewModel binds the control and selects the first tab.
 * Printing turns whichever map the selected tab holds into an image and sends it to a print
 * dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using Welvaza.Base.Helpers;
using Welvaza.MiroZa.FSControls.Lagekarte;
using Welvaza.MiroZa.ViewModel;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaction logic for LagekarteView.xaml
  /// </summary>
  public partial class LagekarteView : UserControl
  {
    private LagekarteViewModel viewmodel;

    #region Property
    public LagekarteViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        this.DataContext = viewmodel;
        // Runs after DataContext is assigned, so the first tab is selected once the bindings see
        // the new view model.
        MapSelection.SelectedIndex = 0;
      }
    }
    #endregion

    public LagekarteView()
    {
      InitializeComponent();
    }

    private void AddMap_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.AddMap();
    }

    /// <summary>
    /// Prints the selected map, scaled to fit the page: the geo map as it is shown, a drawing map
    /// as its whole drawing.
    /// </summary>
    private void PrintMap_Click(object sender, RoutedEventArgs e)
    {
      TabItem tab = MapSelection.SelectedItem as TabItem;
      if (tab == null) return;
      // A tab holds either a WindowsFormsHost whose child is a NewMiroZaLagekarte, rendered
      // through getImage and converted to a WPF ImageSource, or a Lagekarte, whose tileCanvas
      // renders itself.
      WindowsFormsHost host = tab.Content as WindowsFormsHost;
      ImageSource map = host != null
        ? ImageTools.BitmapSourceFromBitmap(((NewMiroZaLagekarte)host.Child).getImage())
        : ((Lagekarte)tab.Content).tileCanvas.CreateImage();
      PrintDialog dialog = new PrintDialog();
      if (dialog.ShowDialog() == true)
      {
        Image page = new Image { Source = map, Stretch = Stretch.Uniform };
        Size size = new Size(dialog.PrintableAreaWidth, dialog.PrintableAreaHeight);
        // The Image never joins a visual tree, so Measure and Arrange must run by hand to size it
        // to the printable area. Stretch.Uniform keeps the aspect ratio while fitting.
        page.Measure(size);
        page.Arrange(new Rect(size));
        // The tab header text becomes the print job description.
        dialog.PrintVisual(page, tab.Header.ToString());
      }
    }

    private void Help_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.OpenHelp("karte");
    }

  }
}
