/*
 * Code-behind for UebersView, with the ViewModel setter making the view model the DataContext for
 * the XAML bindings.
 */
using System.Windows;
using System.Windows.Controls;
using Welvaza.MiroZa.ViewModel;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaction logic for UebersView.xaml
  /// </summary>
  public partial class UebersView : UserControl
  {
    private UebersViewModel viewmodel;

    #region Property

    public UebersViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        this.DataContext = viewmodel;
      }
    }

    #endregion


    public UebersView()
    {
      InitializeComponent();
    }

    private void Expander_Click(object sender, RoutedEventArgs e)
    {

    }
  }
}
