/*
 * Code-behind for a log list whose grid column headers sort the shared default collection view.
 * The two fields keep the last clicked header and direction between clicks, which is how a
 * repeated click reverses the order.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaction logic for LogView.xaml
  /// </summary>
  public partial class LogView : UserControl
  {
    private GridViewColumnHeader _lastHeaderClicked = null;
    private ListSortDirection _lastDirection = ListSortDirection.Ascending;
    private Welvaza.MiroZa.ViewModel.LogViewModel viewmodel;


    #region Property

    public Welvaza.MiroZa.ViewModel.LogViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        this.DataContext = viewmodel;
      }
    }

    #endregion

    public LogView()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Sorts the default view of the ItemsSource. Any existing sort is cleared first, so only the
    /// clicked column decides the order.
    /// </summary>
    private void Sort(string sortBy, ListSortDirection direction)
    {
      ICollectionView dataView =
        CollectionViewSource.GetDefaultView(results.ItemsSource);

      dataView.SortDescriptions.Clear();
      SortDescription sortDescription = new SortDescription(sortBy, direction);
      dataView.SortDescriptions.Add(sortDescription);
      dataView.Refresh();
    }

    /// <summary>
    /// A click on a column header sorts by that column; a second click on the same header reverses
    /// the order.
    /// </summary>
    private void results_Click(object sender, RoutedEventArgs e)
    {
      GridViewColumnHeader header = e.OriginalSource as GridViewColumnHeader;
      // Clicks that are not on a real column header are ignored, for example the filler header,
      // which has no Column.
      if (header == null || header.Column == null)
        return;
      ListSortDirection direction = ListSortDirection.Ascending;
      // For example, clicking "A" sorts ascending, clicking "A" again sorts descending, a third
      // click goes back to ascending, and clicking "B" at any point starts ascending.
      if (header == _lastHeaderClicked && _lastDirection == ListSortDirection.Ascending)
        direction = ListSortDirection.Descending;
      // The sort property is the path of the column's DisplayMemberBinding, which therefore must
      // be a Binding.
      Sort(((Binding)header.Column.DisplayMemberBinding).Path.Path, direction);
      _lastHeaderClicked = header;
      _lastDirection = direction;
    }
  }
}
