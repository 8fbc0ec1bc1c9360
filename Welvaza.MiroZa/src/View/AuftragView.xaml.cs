/*
 * Code-behind for the orders list: it forwards button clicks, the status filter and double clicks
 * to AuftragViewModel, which does the actual adding, sorting, grouping, filtering and editing.
 * Setting ViewModel also makes it the DataContext, so the XAML bindings and these handlers use the
 * same instance.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.ViewModel;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaction logic for AuftragView.xaml
  /// </summary>
  public partial class AuftragView : UserControl
  {
    private AuftragViewModel viewmodel;

    #region Property
    public AuftragViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        this.DataContext = viewmodel;
      }
    }
    #endregion

    public AuftragView()
    {
      InitializeComponent();
    }

    #region Events
    private void AddEntry_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.newAuftrag();
    }

    private void SortName_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.SortByName();
    }

    private void GroupStatus_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.GroupByStatus();
    }

    private void GroupEinheit_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.GroupByEinheit();
    }

    private void StatusFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // The items are ComboBoxItems, so only the text after the last space is the status. This
      // handler can fire before the view model is set.
      string select = ((ComboBox)sender).SelectedValue.ToString();
      // ToString of the selection gives type name, colon and content, e.g.
      // "System.Windows.Controls.ComboBoxItem: abc" becomes "abc"; without any space LastIndexOf
      // is -1, so the whole text is kept.
      select = select.Substring(select.LastIndexOf(" ") + 1);
      if (viewmodel != null)
        viewmodel.FilterStatus(select);
    }

    private void AuftragList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      // Only an FsBaseObject selection is edited; a double click with nothing selected does
      // nothing.
      FsBaseObject item = AuftragList.SelectedItem as FsBaseObject;
      if (item != null)
        viewmodel.EditObject(item);
    }
    #endregion
  }
}
