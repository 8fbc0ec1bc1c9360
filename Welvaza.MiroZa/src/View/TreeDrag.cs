using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Welvaza.MiroZa.Database;

namespace Welvaza.MiroZa.View
{
  /// <summary>
  /// Dragging nodes out of the trees of ProjectView and PersonalView. A node travels under its
  /// own type as format, so a unit is a TaktischesElement for the maps and the object editor.
  /// </summary>
  internal static class TreeDrag
  {
    /// <summary>
    /// Starts dragging the selected node once the mouse has moved far enough with the left
    /// button pressed.
    /// </summary>
    public static void Start(TreeView tree, MouseEventArgs e, Point start)
    {
      Vector diff = start - e.GetPosition(null);
      FsBaseObject node = tree.SelectedItem as FsBaseObject;
      if (e.LeftButton == MouseButtonState.Pressed && node != null &&
          (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance || Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
      {
        DragDrop.DoDragDrop(tree, new DataObject(node.GetType(), node), DragDropEffects.Move | DragDropEffects.Copy);
      }
    }

    /// <summary>
    /// The dragged node, or null when the data is no node.
    /// </summary>
    public static FsBaseObject Node(DragEventArgs e)
    {
      string[] formats = e.Data.GetFormats();
      return formats.Length == 0 ? null : e.Data.GetData(formats[0]) as FsBaseObject;
    }

    /// <summary>
    /// The node under the drop position, or null.
    /// </summary>
    public static FsBaseObject Target(DragEventArgs e)
    {
      FrameworkElement element = e.OriginalSource as FrameworkElement;
      return element == null ? null : element.DataContext as FsBaseObject;
    }
  }
}
