using System.Windows.Controls;

namespace Welvaza.WpfUI.ControlHelper
{
    /// <summary>
    /// Hilfsfunktionen für TreeViews.
    /// </summary>
    public static class TreeViewHelper
    {
        /// <summary>
        /// Klappt die erzeugten TreeViewItems unterhalb von items auf oder zu.
        /// </summary>
        /// <param name="items">TreeView oder TreeViewItem</param>
        /// <param name="expand">true zum Aufklappen, false zum Zuklappen</param>
        /// <param name="level">so viele Ebenen unter items bleiben in jedem Fall aufgeklappt</param>
        public static void ExpandAll(ItemsControl items, bool expand, int level)
        {
            if (items == null)
            {
                return;
            }
            foreach (object item in items.Items)
            {
                TreeViewItem tvi = items.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (tvi == null)
                {
                    continue;
                }
                tvi.IsExpanded = expand || level > 0;
                if (tvi.IsExpanded)
                {
                    // erzeugt die TreeViewItems der Kinder
                    tvi.UpdateLayout();
                }
                ExpandAll(tvi, expand, level - 1);
            }
        }
    }
}
