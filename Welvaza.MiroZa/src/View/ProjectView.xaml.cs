/*
 * Code-behind connecting a project tree to a ProjectViewModel: double-click edits the selected
 * node, Del deletes it after confirmation, and a mouse press followed by movement starts a drag
 * through TreeDrag, whose drop moves the node in the tree. The handlers call viewmodel without a
 * null check, so ViewModel must be set before the user interacts.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.ViewModel;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Interaction logic for ProjectView.xaml
  /// </summary>
  public partial class ProjectView : UserControl
  {
    private ProjectViewModel viewmodel;
    /// <summary>
    /// Position in window coordinates at the last left-button press; TreeDrag.Start compares it
    /// with the current position to detect a drag.
    /// </summary>
    private Point dragStart;

    #region Property
    public ProjectViewModel ViewModel
    {
      get { return viewmodel; }
      set
      {
        viewmodel = value;
        this.DataContext = viewmodel;
      }
    }
    #endregion

    public ProjectView()
    {
      InitializeComponent();
    }

    #region Events
    private void ProjectTree_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      FsBaseObject item = ProjectTree.SelectedItem as FsBaseObject;
      if (item != null)
        viewmodel.EditObject(item);
    }

    /// <summary>
    /// Del deletes the selected node after a question; the incident and its folders stay.
    /// </summary>
    private void ProjectTree_KeyUp(object sender, KeyEventArgs e)
    {
      FsBaseObject item = ProjectTree.SelectedItem as FsBaseObject;
      // The message box is shown only when every earlier condition holds, because && stops at the
      // first false one.
      if (e.Key == Key.Delete && item != null && !(item is StructureObject) && !(item is Einsatzdaten) &&
          MessageBox.Show(item.Name + " löschen?", "elrinia", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
        viewmodel.DeleteElement(item);
    }

    private void ProjectTree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      dragStart = e.GetPosition(null);
    }

    private void ProjectTree_PreviewMouseMove(object sender, MouseEventArgs e)
    {
      TreeDrag.Start(ProjectTree, e, dragStart);
    }

    /// <summary>
    /// A node dropped on another node is moved below it when the target allows it.
    /// </summary>
    private void ProjectTree_Drop(object sender, DragEventArgs e)
    {
      FsBaseObject target = TreeDrag.Target(e);
      FsBaseObject node = TreeDrag.Node(e);
      // Target is null when the drop lands outside a node; DragOnTargetAllowed decides that case.
      if (node != null && viewmodel.DragOnTargetAllowed(target))
        viewmodel.MoveInTree(node, target);
    }
    #endregion
  }
}
