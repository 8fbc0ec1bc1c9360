using System.Windows.Forms.Integration;

namespace Welvaza.WpfUI.PropertyGrid
{
    /// <summary>
    /// Eigenschaftenraster für WPF: das PropertyGrid von Windows Forms in einem WindowsFormsHost.
    /// Es beachtet [Category], [Description], [Browsable] und [Editor] der angezeigten Objekte.
    /// </summary>
    public class PropertyGrid : WindowsFormsHost
    {
        private readonly System.Windows.Forms.PropertyGrid grid = new System.Windows.Forms.PropertyGrid();

        public PropertyGrid()
        {
            this.Child = grid;
        }

        /// <summary>
        /// Das Objekt, dessen Eigenschaften angezeigt und bearbeitet werden.
        /// </summary>
        public object SelectedObject
        {
            get { return grid.SelectedObject; }
            set { grid.SelectedObject = value; }
        }
    }
}
