// Stand-in for AvalonDock's DockingManager (the real library is not served here): it shows the
// panes of its layout side by side, each as a tab control, with splitters between them.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Layout;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout")]

namespace Xceed.Wpf.AvalonDock
{
    /// <summary>
    /// Shows the documents and anchorables of its layout: every pane of the root panel becomes a
    /// tab control, documents fill the remaining room and anchorable panes take their DockWidth.
    /// </summary>
    [ContentProperty("Layout")]
    public class DockingManager : ContentControl
    {
        private LayoutRoot layout;
        private readonly List<TabItem> tabs = new List<TabItem>();

        public DockingManager()
        {
            Loaded += delegate { Rebuild(); };
        }

        /// <summary>
        /// The arrangement shown; setting it rebuilds the view.
        /// </summary>
        public LayoutRoot Layout
        {
            get { return layout; }
            set
            {
                layout = value;
                if (IsLoaded) Rebuild();
            }
        }

        private void Rebuild()
        {
            // The contents move to new tabs, so the old tabs have to let go of them first.
            foreach (TabItem tab in tabs)
            {
                tab.Content = null;
            }
            tabs.Clear();
            Grid grid = new Grid();
            if (layout != null && layout.RootPanel != null)
            {
                bool horizontal = layout.RootPanel.Orientation == Orientation.Horizontal;
                foreach (ILayoutPane pane in layout.RootPanel.Children)
                {
                    if (grid.Children.Count > 0)
                    {
                        GridSplitter splitter = new GridSplitter { ResizeBehavior = GridResizeBehavior.PreviousAndNext, HorizontalAlignment = HorizontalAlignment.Stretch };
                        AddCell(grid, splitter, horizontal, new GridLength(5));
                    }
                    TabControl tabControl = new TabControl();
                    foreach (LayoutContent content in pane.Contents)
                    {
                        TabItem tab = new TabItem { Header = content.Title, Content = content.Content };
                        tabs.Add(tab);
                        tabControl.Items.Add(tab);
                    }
                    AddCell(grid, tabControl, horizontal, pane.DockSize);
                    LayoutAnchorablePane anchorablePane = pane as LayoutAnchorablePane;
                    if (anchorablePane != null)
                    {
                        // The width set with the splitters goes back into the pane, so a saved layout keeps it.
                        tabControl.SizeChanged += delegate { anchorablePane.DockWidth = new GridLength(horizontal ? tabControl.ActualWidth : tabControl.ActualHeight); };
                    }
                }
            }
            Content = grid;
        }

        private static void AddCell(Grid grid, UIElement element, bool horizontal, GridLength size)
        {
            if (horizontal)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = size });
                Grid.SetColumn(element, grid.ColumnDefinitions.Count - 1);
            }
            else
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = size });
                Grid.SetRow(element, grid.RowDefinitions.Count - 1);
            }
            grid.Children.Add(element);
        }
    }
}
