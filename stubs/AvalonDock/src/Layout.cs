// Stand-in for AvalonDock's layout model (the real library is not served here): a root panel
// holding document and anchorable panes, each holding contents with Title and ContentId.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Xceed.Wpf.AvalonDock.Layout
{
    /// <summary>
    /// Top of a layout: the one panel that holds the panes.
    /// </summary>
    [ContentProperty("RootPanel")]
    public class LayoutRoot
    {
        public LayoutPanel RootPanel { get; set; }

        /// <summary>
        /// All contents of all panes.
        /// </summary>
        public IEnumerable<LayoutContent> Contents
        {
            get
            {
                if (RootPanel == null) yield break;
                foreach (ILayoutPane pane in RootPanel.Children)
                    foreach (LayoutContent content in pane.Contents)
                        yield return content;
            }
        }
    }

    /// <summary>
    /// Panes side by side (Horizontal) or one above the other (Vertical).
    /// </summary>
    [ContentProperty("Children")]
    public class LayoutPanel
    {
        public LayoutPanel()
        {
            Children = new Collection<ILayoutPane>();
        }

        public Orientation Orientation { get; set; }

        public Collection<ILayoutPane> Children { get; private set; }
    }

    /// <summary>
    /// A pane: its contents and the room it takes in the panel.
    /// </summary>
    public interface ILayoutPane
    {
        IEnumerable<LayoutContent> Contents { get; }

        GridLength DockSize { get; }
    }

    /// <summary>
    /// The pane of the documents; it takes the room the other panes leave.
    /// </summary>
    [ContentProperty("Children")]
    public class LayoutDocumentPane : ILayoutPane
    {
        public LayoutDocumentPane()
        {
            Children = new Collection<LayoutDocument>();
        }

        public Collection<LayoutDocument> Children { get; private set; }

        IEnumerable<LayoutContent> ILayoutPane.Contents
        {
            get { return Children; }
        }

        GridLength ILayoutPane.DockSize
        {
            get { return new GridLength(1, GridUnitType.Star); }
        }
    }

    /// <summary>
    /// A pane of anchorables, DockWidth wide.
    /// </summary>
    [ContentProperty("Children")]
    public class LayoutAnchorablePane : ILayoutPane
    {
        public LayoutAnchorablePane()
        {
            Children = new Collection<LayoutAnchorable>();
            DockWidth = new GridLength(200);
        }

        public Collection<LayoutAnchorable> Children { get; private set; }

        public GridLength DockWidth { get; set; }

        IEnumerable<LayoutContent> ILayoutPane.Contents
        {
            get { return Children; }
        }

        GridLength ILayoutPane.DockSize
        {
            get { return DockWidth; }
        }
    }

    /// <summary>
    /// A view in a pane, found again by its ContentId.
    /// </summary>
    [ContentProperty("Content")]
    public abstract class LayoutContent
    {
        public string Title { get; set; }

        public string ContentId { get; set; }

        public object Content { get; set; }
    }

    public class LayoutDocument : LayoutContent
    {
    }

    public class LayoutAnchorable : LayoutContent
    {
    }
}
