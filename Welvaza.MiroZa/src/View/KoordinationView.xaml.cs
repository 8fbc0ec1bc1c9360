/*
 * Code-behind for the PersTree tree view and its toolbar. PersTree_Selected remembers the clicked
 * TreeViewItem in PersTree.Tag, and TogSel_Click later reads it from there, so toggling works only
 * on an item that has been clicked. The other buttons expand or collapse the whole tree through
 * TreeViewHelper, set the slider, or open the "koordination" help topic through the view model.
 */
using System.Windows;
using System.Windows.Controls;
using Welvaza.MiroZa.ViewModel;
using Welvaza.WpfUI.ControlHelper;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaction logic for KoordinationView.xaml
  /// </summary>
  public partial class KoordinationView : UserControl
  {
    private KoordinationViewModel viewmodel;
    public KoordinationView()
    {
      InitializeComponent();
    }

    #region Property
    public KoordinationViewModel ViewModel
    {
      get { return this.viewmodel; }
      set
      {
        this.viewmodel = value;
        this.DataContext = viewmodel;
      }
    }
    #endregion

    private void Expander_Click(object sender, RoutedEventArgs e)
    {

    }

    private void PersTree_Selected(object sender, RoutedEventArgs e)
    {
      // SelectedItem returns the bound data object, not its container, so the TreeViewItem is
      // taken from the routed event's OriginalSource and kept in Tag for TogSel_Click.
      if (e.OriginalSource is TreeViewItem)
      {
        PersTree.Tag = e.OriginalSource;
      }
    }

    #region TreeEinstellungen
    private void ExAll_Click(object sender, RoutedEventArgs e)
    {
      TreeViewHelper.ExpandAll(PersTree, true, 1);
    }

    private void ColAll_Click(object sender, RoutedEventArgs e)
    {
      TreeViewHelper.ExpandAll(PersTree, false, 1);
    }

    /// <summary>
    /// Reverses the expansion of the stored item and its subtree, both going by the item's state
    /// before the click.
    /// </summary>
    private void TogSel_Click(object sender, RoutedEventArgs e)
    {
      if (PersTree.SelectedItem != null)
      {
        TreeViewItem tvi = PersTree.Tag as TreeViewItem;
        // The new state is computed from IsExpanded before the next line flips it, so the subtree
        // and the item change the same way.
        TreeViewHelper.ExpandAll(PersTree.Tag as ItemsControl, !tvi.IsExpanded, 0);
        tvi.IsExpanded = !tvi.IsExpanded;
      }
    }
    #endregion

    private void Slide1_Click(object sender, RoutedEventArgs e)
    {
      slider.Value = 1;
    }

    private void Help_Click(object sender, RoutedEventArgs e)
    {
      viewmodel.OpenHelp("koordination");
    }

  }
}
