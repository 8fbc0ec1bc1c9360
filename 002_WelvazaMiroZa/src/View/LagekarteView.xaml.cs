using System.Windows;
using System.Windows.Controls;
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
    /// <summary>
    /// Setting the view model also selects the first map, so the selection list must already
    /// contain items once the DataContext is applied.
    /// </summary>
    public LagekarteViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        this.DataContext = viewmodel;
        MapSelection.SelectedIndex = 0;
      }
    }
    #endregion

    public LagekarteView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// These handlers assume ViewModel has been set before the user can click.
    /// </summary>
    private void AddMap_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.AddMap();
    }

    private void PrintMap_Click(object sender, RoutedEventArgs e)
    {
      MessageBox.Show("Geht ned", "elrinia", MessageBoxButton.OK, MessageBoxImage.Warning);
    }

    private void Help_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.OpenHelp("karte");
    }

  }
}
