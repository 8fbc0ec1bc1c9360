/*
 * Code-behind for the personnel tree: adding, editing and deleting units, and dragging them onto
 * other units, are passed to PersonalViewModel. Setting ViewModel also makes it the DataContext.
 * Drag and drop rests on shared state: the press handler stores the start point, and the move
 * handler hands it to TreeDrag.Start. The drop handler then asks TreeDrag for the dragged node and
 * the target.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.ViewModel;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaction logic for PersonalView.xaml
  /// </summary>
  public partial class PersonalView : UserControl
  {
    private PersonalViewModel viewmodel;
    private Point dragStart;

    #region Property
    public PersonalViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        this.DataContext = viewmodel;
      }
    }
    #endregion

    public PersonalView()
    {
      InitializeComponent();
    }

    #region Events
    /// <summary>
    /// A new unit goes below the selected unit, or below Personal when none is selected.
    /// </summary>
    private void AddUnit_Click(object sender, RoutedEventArgs e)
    {
      FsBaseObject target = PersTree.SelectedItem as FsBaseObject ?? viewmodel.dataroot;
      viewmodel.AddEditObject(new TaktischesElement(), target);
    }

    private void EditUnit_Click(object sender, RoutedEventArgs e)
    {
      FsBaseObject item = PersTree.SelectedItem as FsBaseObject;
      if (item != null)
        viewmodel.EditObject(item);
    }

    private void DeleteUnit_Click(object sender, RoutedEventArgs e)
    {
      FsBaseObject item = PersTree.SelectedItem as FsBaseObject;
      // The unit is deleted only when the user confirms with OK; Cancel or closing the box keeps
      // it.
      if (item != null && MessageBox.Show(item.Name + " löschen?", "elrinia", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
        viewmodel.DeleteElement(item);
    }

    private void PersTree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // GetPosition(null) takes the point relative to the window root, so later mouse moves are
      // compared in the same coordinates.
      dragStart = e.GetPosition(null);
    }

    private void PersTree_PreviewMouseMove(object sender, MouseEventArgs e)
    {
      TreeDrag.Start(PersTree, e, dragStart);
    }

    /// <summary>
    /// A unit dropped on another unit becomes its subordinate.
    /// </summary>
    private void PersTree_Drop(object sender, DragEventArgs e)
    {
      FsBaseObject target = TreeDrag.Target(e);
      FsBaseObject node = TreeDrag.Node(e);
      // Nothing moves unless both the dragged node and the drop target were found.
      if (node != null && target != null)
        viewmodel.MoveInTree(node, target);
    }
    #endregion
  }
}
