/*
 * Holds the data types for map search and tile display: event arguments for search errors and
 * navigation, search results with a position and a size, and tile images. A Tile is an Image whose
 * Source comes from TileGenerator for its zoom and tile coordinates. It loads in the constructor
 * and reloads whenever TileX or TileY receives a different value.
 */
namespace Welvaza.MiroZa.FSControls.Lagekarte
{
    using System.Windows;
    
    using System;
    using System.ComponentModel;
    using System.Windows.Controls;

    /// <summary>
    /// The event arguments object used for search errors.
    /// </summary>
    public sealed class SearchErrorEventArgs : EventArgs
    {
        internal SearchErrorEventArgs(string error)
        {
            Error = error;
        }

        public string Error { get; private set; }
    }
    
    public sealed class SearchResult
    {
        public SearchResult(int index)
        {
            Index = index;
            // Size.Empty marks that no size has been set yet, and its Width and Height read as
            // negative infinity.
            Size = Size.Empty;
        }

        public string DisplayName { get; internal set; }
        public int Index { get; private set; }
        public double Latitude { get; internal set; }
        public double Longitude { get; internal set; }
        public Size Size { get; internal set; }
    }

    internal sealed class Tile : Image
    {
        int _tileX;
        int _tileY;
        /// <summary>
        /// The zoom stays fixed after construction, because only TileX and TileY have setters.
        /// </summary>
        int _zoom;

        public Tile(int zoom, int x, int y)
        {
            _tileX = x;
            _tileY = y;
            _zoom = zoom;
            LoadTile();
        }

        public int TileX
        {
            get
            {
                return _tileX;
            }
            set
            {
                // An equal value skips the reload, so assigning the current coordinate does not
                // fetch the tile again.
                if (value != _tileX)
                {
                    _tileX = value;
                    LoadTile();
                }
            }
        }

        public int TileY
        {
            get
            {
                return _tileY;
            }
            set
            {
                if (value != _tileY)
                {
                    _tileY = value;
                    LoadTile();
                }
            }
        }

        /// <summary>
        /// Column and Row are plain stored values, and setting them does not load a tile.
        /// </summary>
        internal int Column { get; set; }

        internal int Row { get; set; }

        private void LoadTile()
        {
            Source = TileGenerator.GetTileImage(_zoom, _tileX, _tileY);
        }
    }
}

namespace Welvaza.MiroZa.FSControls.Lagekarte
{
    using System;

    /// <summary>
    /// The event arguments object used when a search result is chosen.
    /// </summary>
    public sealed class NavigateEventArgs : EventArgs
    {
        internal NavigateEventArgs(SearchResult result)
        {
            Result = result;
        }

        public SearchResult Result { get; private set; }
    }
}
