/*
 * Shows a Web-Mercator tile map as the background of a canvas and places each child at the
 * geographic point stored in its Latitude and Longitude attached properties. Geo points go through
 * ToWorld into world coordinates from 0 to 1. Scale(zoom) turns those into pixels, offset so that
 * `center` sits in the middle of the view; ToView and GetLocation are inverses of each other.
 * ArrangeOverride records the view size, rebuilds the tile grid only when the tile window or zoom
 * changed, and then arranges the placed children. A left-button press either pans, which moves
 * `center`, or drags a child, which rewrites its attached properties. On release, a moved child is
 * reported to the ViewModel through its integer Tag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Welvaza.MiroZa.ViewModel;

namespace Welvaza.MiroZa.FSControls.Lagekarte
{
    /// <summary>
    /// Kartenfläche der Lagekarte: die OpenStreetMap-Kacheln als Hintergrund (TilePanel), darüber
    /// die Kinder, die über die angehängten Eigenschaften Latitude und Longitude auf der Karte
    /// platziert werden. Geopunkte sind Point(X = Längengrad, Y = Breitengrad).
    /// Ziehen auf dem Hintergrund verschiebt die Karte, Ziehen eines Kindes verschiebt das Element.
    /// </summary>
    public class MapCanvas : Canvas
    {
        #region Felder
        /// <summary>
        /// Upper bound used by the Zoom setter, the IncreaseZoom CanExecute handler and the fitting
        /// loop in Center(size).
        /// </summary>
        private const int MaxZoom = 18;
        private readonly TilePanel tilePanel = new TilePanel();
        private int zoom = 6;
        /// <summary>
        /// Geopoint with X as longitude and Y as latitude, like every geopoint in this class.
        /// </summary>
        private Point center = new Point(10.45, 51.16);
        /// <summary>
        /// Set in ArrangeOverride; before the first arrange it is 0×0 and ViewSize falls back to
        /// RenderSize.
        /// </summary>
        private Size viewSize;
        // die zuletzt geladenen Kacheln: erste Kachel, Spalten, Zeilen, Zoomstufe
        private int tileX, tileY, tileColumns, tileRows, tileZoom = -1;
        // Ziehen: Startpunkt der Maus, Kartenmitte (Weltkoordinaten) bzw. Versatz im gezogenen Element
        private Point dragStart;
        private Point dragCenter;
        private Vector dragOffset;
        private bool panning;
        private UIElement elementBeingDragged;
        #endregion

        #region Konstruktor
        public MapCanvas()
        {
            tilePanel.Background = Brushes.LightGray;
            // The lowest possible Z index keeps the tile layer under every child. BringToFront and
            // SendToBack skip it so that it does not drag their minimum down.
            SetZIndex(tilePanel, int.MinValue);
            Children.Add(tilePanel);
            // The wheel handler checks these CanExecute handlers first, so zooming stops at 0 and
            // at MaxZoom.
            CommandBindings.Add(new CommandBinding(NavigationCommands.IncreaseZoom, (s, e) => Zoom++, (s, e) => e.CanExecute = zoom < MaxZoom));
            CommandBindings.Add(new CommandBinding(NavigationCommands.DecreaseZoom, (s, e) => Zoom--, (s, e) => e.CanExecute = zoom > 0));
            InputBindings.Add(new KeyBinding(NavigationCommands.IncreaseZoom, Key.Add, ModifierKeys.None));
            InputBindings.Add(new KeyBinding(NavigationCommands.DecreaseZoom, Key.Subtract, ModifierKeys.None));
        }
        #endregion

        #region angehängte Eigenschaften

        /// <summary>
        /// PositiveInfinity means "not placed": ArrangeOverride and the start of a drag ignore a
        /// child that has either coordinate unset. AffectsParentArrange re-arranges the canvas when
        /// a value changes, so a dragged element follows the mouse.
        /// </summary>
        public static readonly DependencyProperty LatitudeProperty =
            DependencyProperty.RegisterAttached("Latitude", typeof(double), typeof(MapCanvas), new FrameworkPropertyMetadata(double.PositiveInfinity, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static readonly DependencyProperty LongitudeProperty =
            DependencyProperty.RegisterAttached("Longitude", typeof(double), typeof(MapCanvas), new FrameworkPropertyMetadata(double.PositiveInfinity, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static double GetLatitude(DependencyObject obj)
        {
            return (double)obj.GetValue(LatitudeProperty);
        }

        public static void SetLatitude(DependencyObject obj, double value)
        {
            obj.SetValue(LatitudeProperty, value);
        }

        public static double GetLongitude(DependencyObject obj)
        {
            return (double)obj.GetValue(LongitudeProperty);
        }

        public static void SetLongitude(DependencyObject obj, double value)
        {
            obj.SetValue(LongitudeProperty, value);
        }

        #endregion

        #region Eigenschaften
        /// <summary>
        /// Das ViewModel, dem verschobene Elemente gemeldet werden
        /// </summary>
        public LagekarteViewModel ViewModel { get; set; }

        /// <summary>
        /// Zoomstufe der Kacheln, 0 (ganze Welt) bis 18
        /// </summary>
        public int Zoom
        {
            get { return zoom; }
            set
            {
                // Clamps to 0–18, so 25 becomes 18 and -3 becomes 0. An unchanged value returns
                // without invalidating the arrange.
                value = Math.Max(0, Math.Min(MaxZoom, value));
                if (value == zoom) return;
                zoom = value;
                InvalidateArrange();
            }
        }

        /// <summary>
        /// Das Kind, das gerade mit der Maus gezogen wird, sonst null
        /// </summary>
        public UIElement ElementBeingDragged
        {
            get { return elementBeingDragged; }
        }
        #endregion

        #region Position
        /// <summary>
        /// Zentriert die Karte auf den Punkt in der Zoomstufe zoom.
        /// </summary>
        public void Center(double latitude, double longitude, int zoom)
        {
            center = new Point(longitude, latitude);
            // The setter clamps the value and skips the invalidation when the zoom is unchanged,
            // so the new center needs the explicit InvalidateArrange below.
            Zoom = zoom;
            InvalidateArrange();
        }

        /// <summary>
        /// Zentriert die Karte auf den Punkt in der größten Zoomstufe, in der ein Bereich von
        /// size (Breite in Längen-, Höhe in Breitengraden) ganz zu sehen ist.
        /// </summary>
        public void Center(double latitude, double longitude, Size size)
        {
            // Because world Y grows southward, latitude + height/2 gives the north-west corner as
            // `min` and the opposite corner as `max`.
            Point min = ToWorld(new Point(longitude - size.Width / 2, latitude + size.Height / 2));
            Point max = ToWorld(new Point(longitude + size.Width / 2, latitude - size.Height / 2));
            Size view = ViewSize;
            int fit = MaxZoom;
            // Starts at 18 and halves the pixel extent with each step down, stopping at the first
            // level where both width and height fit. It ends at 0 if none fits.
            while (fit > 0 && ((max.X - min.X) * Scale(fit) > view.Width || (max.Y - min.Y) * Scale(fit) > view.Height))
            {
                fit--;
            }
            Center(latitude, longitude, fit);
        }

        /// <summary>
        /// Geopunkt in der Mitte der Ansicht
        /// </summary>
        public Point GetActViewLocation()
        {
            return center;
        }

        /// <summary>
        /// Geopunkt zu einem Punkt der Kartenfläche
        /// </summary>
        public Point GetLocation(Point point)
        {
            Size view = ViewSize;
            Point c = ToWorld(center);
            // The pixel offset from the middle of the view, divided by Scale(zoom), becomes a
            // world offset from the center; this is the inverse of ToView.
            return ToGeo(new Point(c.X + (point.X - view.Width / 2) / Scale(zoom), c.Y + (point.Y - view.Height / 2) / Scale(zoom)));
        }

        /// <summary>
        /// Geopunkt, an dem etwas abgelegt wird
        /// </summary>
        public Point GetDragPosition(DragEventArgs e)
        {
            return GetLocation(e.GetPosition(this));
        }

        /// <summary>
        /// Punkt der Kartenfläche zu einem Geopunkt
        /// </summary>
        private Point ToView(Point geo)
        {
            Size view = ViewSize;
            Point w = ToWorld(geo);
            Point c = ToWorld(center);
            // The center itself maps to (view.Width/2, view.Height/2); a point 1/Scale world units
            // east lies one pixel to the right of it.
            return new Point((w.X - c.X) * Scale(zoom) + view.Width / 2, (w.Y - c.Y) * Scale(zoom) + view.Height / 2);
        }

        private Size ViewSize
        {
            // A default Size is 0×0, not Empty, so the Width check is what catches the state
            // before the first arrange.
            get { return viewSize.IsEmpty || viewSize.Width == 0 ? RenderSize : viewSize; }
        }

        /// <summary>
        /// Pixel je Weltbreite in der Zoomstufe
        /// </summary>
        private static double Scale(int zoom)
        {
            // World coordinate 1 spans the whole world: one tile wide at zoom 0, doubling with
            // each level (4 tiles at zoom 2).
            return TilePanel.TileSize * Math.Pow(2, zoom);
        }

        /// <summary>
        /// Geopunkt in Weltkoordinaten der Mercator-Projektion (0 bis 1 von West nach Ost und von Nord nach Süd)
        /// </summary>
        private static Point ToWorld(Point geo)
        {
            double lat = geo.Y * Math.PI / 180;
            // Longitude -180 gives X 0 and +180 gives X 1. Latitude 0 gives tan 0 + 1/cos 0 = 1,
            // log 1 = 0, so Y = 0.5.
            return new Point((geo.X + 180) / 360, (1 - Math.Log(Math.Tan(lat) + 1 / Math.Cos(lat)) / Math.PI) / 2);
        }

        private static Point ToGeo(Point world)
        {
            // Inverse of ToWorld: world Y 0.5 gives sinh(0) = 0, which is latitude 0, and X 0.5
            // gives longitude 0.
            return new Point(world.X * 360 - 180, Math.Atan(Math.Sinh(Math.PI * (1 - 2 * world.Y))) * 180 / Math.PI);
        }
        #endregion

        #region Layout
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // Stored first because ArrangeTiles and ToView read it during this same pass.
            viewSize = arrangeSize;
            // The base arranges every child by its Canvas properties. Placed children are arranged
            // again below, and that later Arrange determines their final position.
            base.ArrangeOverride(arrangeSize);
            ArrangeTiles();
            foreach (UIElement child in Children)
            {
                double latitude = GetLatitude(child);
                double longitude = GetLongitude(child);
                if (!double.IsInfinity(latitude) && !double.IsInfinity(longitude))
                {
                    // The child's top-left corner, not its middle, sits on the geopoint.
                    child.Arrange(new Rect(ToView(new Point(longitude, latitude)), child.DesiredSize));
                }
            }
            return arrangeSize;
        }

        /// <summary>
        /// Lädt die sichtbaren Kacheln neu, wenn sich Ausschnitt oder Zoomstufe geändert haben,
        /// und legt das Kachelraster unter die Ansicht.
        /// </summary>
        private void ArrangeTiles()
        {
            Point c = ToWorld(center);
            // Pixel position of the view's top-left corner within the whole world at the current
            // zoom.
            double left = c.X * Scale(zoom) - viewSize.Width / 2;
            double top = c.Y * Scale(zoom) - viewSize.Height / 2;
            // Floor rather than a cast, so a left value of -10 gives tile -1 instead of 0.
            int firstX = (int)Math.Floor(left / TilePanel.TileSize);
            int firstY = (int)Math.Floor(top / TilePanel.TileSize);
            // The extra column and row cover partial tiles at both edges: a view 2.5 tiles wide
            // gets 3 + 1 = 4 columns.
            int columns = (int)Math.Ceiling(viewSize.Width / TilePanel.TileSize) + 1;
            int rows = (int)Math.Ceiling(viewSize.Height / TilePanel.TileSize) + 1;
            // tileZoom starts at -1, so the first arrange always builds the grid. Later passes
            // rebuild it only when the tile window changes.
            if (firstX != tileX || firstY != tileY || columns != tileColumns || rows != tileRows || zoom != tileZoom)
            {
                tileX = firstX;
                tileY = firstY;
                tileColumns = columns;
                tileRows = rows;
                tileZoom = zoom;
                tilePanel.Children.Clear();
                // Number of tiles per axis, for example 8 at zoom 3.
                int count = 1 << zoom;
                for (int row = 0; row < rows; row++)
                {
                    for (int column = 0; column < columns; column++)
                    {
                        int y = firstY + row;
                        // Rows north or south of the world are left out and show the gray
                        // background.
                        if (y < 0 || y >= count) continue;
                        // in Ost-West-Richtung setzt sich die Welt fort
                        int x = ((firstX + column) % count + count) % count;
                        // The wrap formula maps column -1 at count 8 to ((-1 % 8) + 8) % 8 = 7.
                        tilePanel.Children.Add(new Tile(zoom, x, y) { Column = column, Row = row });
                    }
                }
            }
            Size size = new Size(columns * TilePanel.TileSize, rows * TilePanel.TileSize);
            tilePanel.Measure(size);
            // This runs on every arrange, so panning within the same tiles only shifts the panel
            // by the sub-tile offset.
            tilePanel.Arrange(new Rect(new Point(firstX * TilePanel.TileSize - left, firstY * TilePanel.TileSize - top), size));
        }
        #endregion

        #region Kinder
        /// <summary>
        /// Das Kind dieser Karte, in dem das Element liegt, oder null
        /// </summary>
        public UIElement FindCanvasChild(DependencyObject element)
        {
            while (element != null)
            {
                // Non-Visual elements such as text content have no visual parent, so the logical
                // parent is used for them. The result is the direct child of this canvas, which
                // can be tilePanel itself.
                DependencyObject parent = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
                if (parent == this)
                {
                    return element as UIElement;
                }
                element = parent;
            }
            return null;
        }

        public void BringToFront(UIElement element)
        {
            // Starting at 0 gives the front element a Z index of at least 1.
            int max = 0;
            foreach (UIElement child in Children)
            {
                if (child != tilePanel) max = Math.Max(max, GetZIndex(child));
            }
            SetZIndex(element, max + 1);
        }

        public void SendToBack(UIElement element)
        {
            // Starting at 0 gives the back element a Z index of at most -1, which is still above
            // the tile layer.
            int min = 0;
            foreach (UIElement child in Children)
            {
                if (child != tilePanel) min = Math.Min(min, GetZIndex(child));
            }
            SetZIndex(element, min - 1);
        }

        /// <summary>
        /// Die Karte als Bild, so wie sie gerade zu sehen ist
        /// </summary>
        public ImageSource CreateImage()
        {
            // RenderTargetBitmap needs a positive size. At 96 dpi, one pixel equals one layout
            // unit.
            int width = Math.Max(1, (int)ActualWidth);
            int height = Math.Max(1, (int)ActualHeight);
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext dc = visual.RenderOpen())
            {
                dc.DrawRectangle(new VisualBrush(this), null, new Rect(0, 0, width, height));
            }
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            // Frozen, the bitmap can no longer change and can be used from other threads.
            bitmap.Freeze();
            return bitmap;
        }
        #endregion

        #region Maus
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Focus();
            dragStart = e.GetPosition(this);
            // OriginalSource is the innermost element hit. A click on the tiles, on empty space or
            // on an unplaced child pans the map instead of dragging.
            UIElement child = FindCanvasChild(e.OriginalSource as DependencyObject);
            if (child != null && child != tilePanel && !double.IsInfinity(GetLatitude(child)) && !double.IsInfinity(GetLongitude(child)))
            {
                elementBeingDragged = child;
                // The grab point relative to the child's anchor, kept so that the element does not
                // jump to the cursor.
                dragOffset = dragStart - ToView(new Point(GetLongitude(child), GetLatitude(child)));
            }
            else
            {
                panning = true;
                // The center at the start, in world coordinates, so that each move is computed
                // from the start rather than accumulated.
                dragCenter = ToWorld(center);
            }
            // Capture keeps delivering moves and the release when the mouse leaves the canvas;
            // OnMouseMove ignores moves without capture.
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsMouseCaptured) return;
            Point position = e.GetPosition(this);
            if (panning)
            {
                Vector moved = position - dragStart;
                // Moving the mouse right moves the center west, so the map follows the cursor. Y
                // is clamped to the world's 0–1 range; X is not, so longitude can pass ±180 while
                // ArrangeTiles wraps the tile columns.
                center = ToGeo(new Point(dragCenter.X - moved.X / Scale(zoom), Math.Max(0, Math.Min(1, dragCenter.Y - moved.Y / Scale(zoom)))));
                InvalidateArrange();
            }
            else if (elementBeingDragged != null)
            {
                // Subtracting the grab offset gives the anchor's position. The new attached values
                // trigger the parent arrange.
                Point geo = GetLocation(position - dragOffset);
                SetLatitude(elementBeingDragged, geo.Y);
                SetLongitude(elementBeingDragged, geo.X);
            }
        }

        /// <summary>
        /// Ein verschobenes Element wird dem ViewModel gemeldet; sein Tag hält den Index des Elements.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            UIElement moved = elementBeingDragged;
            // A press and release at the same point counts as a click, and nothing is reported.
            bool wasMoved = e.GetPosition(this) != dragStart;
            elementBeingDragged = null;
            panning = false;
            ReleaseMouseCapture();
            FrameworkElement element = moved as FrameworkElement;
            if (wasMoved && element != null && element.Tag is int && ViewModel != null)
            {
                // The Tag holds the element's index. Longitude is passed before latitude.
                ViewModel.MoveObjectOnMap((int)element.Tag, GetLongitude(element), GetLatitude(element));
            }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            // A positive delta zooms in. Each wheel event moves exactly one level, whatever the
            // size of the delta.
            RoutedUICommand command = e.Delta > 0 ? NavigationCommands.IncreaseZoom : NavigationCommands.DecreaseZoom;
            if (command.CanExecute(null, this))
            {
                command.Execute(null, this);
            }
            e.Handled = true;
        }
        #endregion
    }
}
