/*
 * WPF panel that places Tile children on a grid of TileSize-pixel squares, using each tile's
 * Column and Row rather than the order of the children. Children that are not Tile are measured
 * but are neither placed nor counted in the size.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welvaza.MiroZa.FSControls.Lagekarte
{
    /// <summary>
    /// Legt die Kacheln (Tile) nach Spalte und Zeile in einem Raster von 256 Pixeln aus.
    /// </summary>
    public class TilePanel : Panel
    {
        /// <summary>
        /// Kantenlänge einer Kachel in Pixeln
        /// </summary>
        public const int TileSize = 256;

        protected override Size MeasureOverride(Size availableSize)
        {
            Size size = new Size();
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(TileSize, TileSize));
                Tile tile = child as Tile;
                if (tile != null)
                {
                    // The desired size reaches the far edge of the furthest tile: a tile at Column
                    // 2, Row 0 needs 768 x 256; with no tiles the size stays 0 x 0.
                    size.Width = System.Math.Max(size.Width, (tile.Column + 1) * TileSize);
                    size.Height = System.Math.Max(size.Height, (tile.Row + 1) * TileSize);
                }
            }
            return size;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in InternalChildren)
            {
                Tile tile = child as Tile;
                if (tile != null)
                {
                    tile.Arrange(new Rect(tile.Column * TileSize, tile.Row * TileSize, TileSize, TileSize));
                }
            }
            return finalSize;
        }
    }
}
