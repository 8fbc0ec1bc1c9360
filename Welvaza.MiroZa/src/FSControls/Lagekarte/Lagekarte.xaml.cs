/*
 * Shows one numbered map on a tile canvas with an ink drawing surface over it, and passes user
 * actions to a LagekarteViewModel. While the static TileGenerator downloads tiles, a download
 * counter replaces the coordinate display. Zoom commands are intercepted to play a snapshot
 * animation. Dropped tactical elements or files are placed on this map through the view model.
 * Strokes drawn in the editor become map ink objects when the user switches back to map mode. A
 * right-click records the canvas child under the pointer so the context menu can reorder or delete
 * it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Ink;
using Welvaza.WpfUI ;
using System.Collections.ObjectModel ;
using MiroZaClassLibrary;
using Welvaza.MiroZa.Interfaces;
using Welvaza.MiroZa.ViewModel;
using Welvaza.MiroZa.Database.DrawingObjects;
using Welvaza.MiroZa.Database;
using System.Windows.Media;
using Welvaza.MiroZa.Helper ;


namespace Welvaza.MiroZa.FSControls.Lagekarte
{
    /// <summary>
    /// Interaction logic for Lagekarte.xaml
    /// </summary>
    public partial class Lagekarte : UserControl
    {
        #region private variable
        /// <summary>
        /// The same view model is handed to the tile canvas, and every add, move or remove of a map
        /// object goes through it.
        /// </summary>
        private LagekarteViewModel lvm ;
        /// <summary>
        /// Number of this map, compared with an element's MapNumber on drop and stamped on new
        /// elements and ink.
        /// </summary>
        private int mapnr ;
        /// <summary>
        /// Set on each right button press before the context menu opens; null means the click hit
        /// the tile background, which disables the menu items.
        /// </summary>
        private UIElement elementForContextMenu;
        /// <summary>
        /// Highest DownloadCount seen in the current download burst; set back to -1 once the count
        /// reaches zero.
        /// </summary>
        private int _maxDownload = -1;
        #endregion
        #region der Konstruktor :-)
        public Lagekarte(LagekarteViewModel lvm,int MapNr)
        {
            // The cache folder is a static setting, so it applies to every map control, and the
            // relative path resolves against the process working directory.
            TileGenerator.CacheFolder = "Resources\\ImageCache";
            // TileGenerator is static, so this event can be raised from a download thread. The
            // handler below moves itself onto the UI thread. It is held only while the control is
            // loaded, so a replaced map control is not kept alive by the static event.
            this.Loaded += (s, e) => TileGenerator.ImageDownloadingProgress += OnImageDownloadingProgress;
            this.Unloaded += (s, e) => TileGenerator.ImageDownloadingProgress -= OnImageDownloadingProgress;
            // Each DataContext change adds the shapes of the new collection to the canvas.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(Lagekarte_DataContextChanged);

            InitializeComponent();
            // As a preview handler it runs for zoom commands in this control before any Executed
            // handler, so the zoom animation can start.
            System.Windows.Input.CommandManager.AddPreviewExecutedHandler(this, PreviewExecuteCommand);
            this.lvm = lvm;
            this.tileCanvas.ViewModel = lvm;
            this.mapnr = MapNr;
        }

        /// <summary>
        /// The DataContext must be an ObservableCollection&lt;Object&gt; whose items implement
        /// IDrawableObject, or the casts throw; children added for an earlier context are not
        /// removed here.
        /// </summary>
        private void Lagekarte_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
          foreach ( IDrawableObject dobj in ((ObservableCollection<Object>)(this.DataContext)))
          {
            this.tileCanvas.Children.Add((UIElement)dobj.Shape); 
          }
        }
        #endregion
        #region event handler

        #region TileGenerator event
        /// <summary>
        /// Opens the link's absolute URI with Process.Start.
        /// </summary>
        void OnHyperlinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
        Process.Start(e.Uri.AbsoluteUri);
        }

        /// <summary>
        /// Calls from a download thread post the same call to the dispatcher and return, so the
        /// controls below are only touched on the UI thread.
        /// </summary>
        void OnImageDownloadingProgress(object sender, DownloadProgressEventArgs e)
        {
        if (Dispatcher.Thread != Thread.CurrentThread)
        {
          Dispatcher.BeginInvoke(new Action(() => { OnImageDownloadingProgress(sender, e); }));
          return;
        }

        if (TileGenerator.DownloadCount == 0)
        {
          Download.Visibility = Visibility.Hidden;
          Coordinates.Visibility = Visibility.Visible;
          _maxDownload = -1;
        }
        else
        {
          if (_maxDownload < TileGenerator.DownloadCount)
          {
            _maxDownload = TileGenerator.DownloadCount;
          }

          // For 3 downloads the text is "Downloading 3 items"; for 1 it is "Downloading 1 item"
          // followed by a space, because the suffix is a space character.
          Download.Text = string.Format(CultureInfo.CurrentUICulture, "Downloading {0} item{1}", TileGenerator.DownloadCount, (TileGenerator.DownloadCount != 1) ? 's' : ' ');
          Download.Visibility = Visibility.Visible;
          Coordinates.Visibility = Visibility.Hidden;
          }
        }
        #endregion

        #region lagekarte specific event
        /// <summary>
        /// A null result hides the search marker; otherwise the canvas is focused and centred on
        /// the result.
        /// </summary>
        private void OnSearchControlNavigate(object sender, NavigateEventArgs e)
        {
            if (e.Result == null)
            {
                searchMarker.Visibility = Visibility.Hidden;
            }
            else
            {
                searchMarker.Visibility = Visibility.Visible;
                tileCanvas.Focus();
                // With no size the current zoom is kept; with a size, that size goes to the other
                // Center overload.
                if (e.Result.Size.IsEmpty)
                {
                    tileCanvas.Center(e.Result.Latitude, e.Result.Longitude, tileCanvas.Zoom);
                }
                else
                {
                    tileCanvas.Center(e.Result.Latitude, e.Result.Longitude, e.Result.Size);
                }
            }

            // Set in both cases, so the marker's bindings follow the latest result or clear on
            // null.
            searchMarker.DataContext = e.Result;
        }

        /// <summary>
        /// Hides the overlay once the animation ends and drops the snapshot, so the live tiles show
        /// again.
        /// </summary>
        void OnZoomStoryboardCompleted(object sender, EventArgs e)
        {
            zoomGrid.Visibility = Visibility.Hidden;
            zoomImage.Source = null;
        }

        void PreviewExecuteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == NavigationCommands.DecreaseZoom)
            {
                // Zoom is kept between 0 and 18: DecreaseZoom at 0 or IncreaseZoom at 18 plays no
                // animation. The command is not marked handled, so it still goes on its way.
                if (tileCanvas.Zoom > 0)
                {
                    StartZoom("zoomOut", 1.0);
                }
            }
            else if (e.Command == NavigationCommands.IncreaseZoom)
            {
                if (tileCanvas.Zoom < 18)
                {
                    StartZoom("zoomIn", 0.5);
                }
            }
        }

        /// <summary>
        /// Overlays a snapshot of the current view and plays the named storyboard on it. With an
        /// 800x600 canvas, zoomIn (scale 0.5) gives a 400x300 rectangle and zoomOut gives 800x600.
        /// </summary>
        private void StartZoom(string name, double scale)
        {
            zoomImage.Source = tileCanvas.CreateImage();
            zoomRectangle.Height = tileCanvas.ActualHeight * scale;
            zoomRectangle.Width = tileCanvas.ActualWidth * scale;
            // A new ScaleTransform for every zoom, so a scale left over from the last animation
            // does not carry over.
            zoomGrid.RenderTransform = new ScaleTransform();
            zoomGrid.Visibility = Visibility.Visible;

            // FindResource throws if zoomGrid cannot resolve a resource with this name.
            Storyboard storyboard = (Storyboard)zoomGrid.FindResource(name);
            storyboard.Begin();
        }

        /// <summary>
        /// Accepts two payloads: an existing tactical element, which is placed on this map, or file
        /// data, which becomes a new element at the drop point.
        /// </summary>
        private void tileCanvas_Drop(object sender, DragEventArgs e)
        {
           var ot = e.Data.GetData(typeof(TaktischesElement)) as IDrawableObject;
           Point p = tileCanvas.GetDragPosition(e);

           if (ot != null)
           { 
             // MapNumber 0 means the element is on no map, so it is placed without asking.
             if (ot.MapNumber != 0)
             {
                if (ot.MapNumber == this.mapnr)
                {
                    MessageBox.Show("Element befindet sich bereits auf dieser Karte !", "elrinia", MessageBoxButton.OK, MessageBoxImage.Asterisk); 
                    return;
                }
                if (MessageBox.Show  ("Element befindet sich auf Karte " + ot.MapNumber.ToString () + " ! \r\n Fortfahren?","elrinia", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes ) 
                {
                    return;
                }
             }
             // The element is placed by its Index, so after a Yes it is moved from its old map.
             lvm.AddObjectToMap(ot.Index , this.mapnr, p); 
           }
           else
           {
             var fe = e.Data.GetData(typeof(FileExtendedData)) as FileExtendedData;
             if (fe != null)
             {
                 TaktischesElement te = new TaktischesElement();
                 te.Image = fe.Image;
                 // The file's Tag must hold a System.Drawing.Bitmap, or this cast throws.
                 te.Bitmap = (System.Drawing.Bitmap) fe.Tag;
                 te.Rufname = fe.Name;
                 te.MapNumber = this.mapnr;
                 // The drop point's Y is used as latitude and X as longitude, matching the ink
                 // conversion below.
                 te.Latitude = p.Y;
                 te.Longitude = p.X;
                 // Fills further element fields from the file's full path before the element goes
                 // to the editor.
                 Functions.PathToInfo(fe.FullName, te);

                 lvm.AddEditObject(te, null);
             }
           }
        
        
        }

        #endregion

        #region Editor specific events

        /// <summary>
        /// Works as a radio group: all six buttons are cleared, then only the clicked one is
        /// checked and the ink editing mode is set to match.
        /// </summary>
        private void b_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton b = sender as ToggleButton;

            if (b != null)
            {
                bNone.IsChecked = false;
                bInk.IsChecked = false;
                bGesture.IsChecked = false;
                bSelect.IsChecked = false;
                bErPoint.IsChecked = false;
                bErStroke.IsChecked = false;
                switch (b.Name)
                {
                    case "bNone":
                        this.cbo.SelectedValue = InkCanvasEditingMode.None;
                        // Leaving drawing for map mode turns every stroke into a MapInk on this
                        // map; with no strokes nothing is converted.
                        if ((this.cbo != null) && (this.cbo.SelectedValue.ToString() == "None") && (this.DrawingCanvas.Strokes.Count != 0))
                        {
                            // Updates are locked for the whole batch, so all strokes arrive as one
                            // change.
                            this.lvm.LockUpdates();
                            foreach (Stroke stroke in this.DrawingCanvas.Strokes)
                            {
                                MapInk ink = new MapInk() { MapNumber = this.mapnr };
                                // The top-left corner of the stroke's bounds is converted to a map
                                // location and used as the ink's position.
                                Point p = this.tileCanvas.GetLocation(stroke.GetBounds().Location);
                                ink.Latitude = p.Y;
                                ink.Longitude = p.X;
                                ink.SetStroke(stroke);
                                this.lvm.AddElement(ink);
                            }
                            // Die Striche stehen jetzt als MapInk in der Karte.
                            this.DrawingCanvas.Strokes.Clear();
                            this.lvm.UnLockUpdates();
                        }
                        bNone.IsChecked = true;
                        break;
                    case "bInk":
                        this.cbo.SelectedValue = InkCanvasEditingMode.Ink;
                        bInk.IsChecked = true;
                        break;
                    case "bGesture":
                        this.cbo.SelectedValue = InkCanvasEditingMode.GestureOnly;
                        bGesture.IsChecked = true;
                        break;
                    case "bSelect":
                        this.cbo.SelectedValue = InkCanvasEditingMode.Select;
                        bSelect.IsChecked = true;
                        break;
                    case "bErPoint":
                        this.cbo.SelectedValue = InkCanvasEditingMode.EraseByPoint;
                        bErPoint.IsChecked = true;
                        break;
                    case "bErStroke":
                        this.cbo.SelectedValue = InkCanvasEditingMode.EraseByStroke;
                        bErStroke.IsChecked = true;
                        break;
                    default:
                        break;
                }
                // Nur im Kartenmodus erreicht die Maus die Karte unter der Zeichenfläche.
                this.DrawingCanvas.IsHitTestVisible = !bNone.IsChecked.Value;
            }
        }

        /// <summary>
        /// The menu items are enabled only when the last right-click found a map element.
        /// </summary>
        private void OnContextMenuOpened(object sender, RoutedEventArgs e)
        {

            if (elementForContextMenu != null)
            {
                 menuItemBringToFront.IsEnabled = true;
                 menuItemSendToBack.IsEnabled = true;
                 menuItemDelete.IsEnabled = true;
            }
            else
            {
                 menuItemBringToFront.IsEnabled = false;
                 menuItemSendToBack.IsEnabled = false;
                 menuItemDelete.IsEnabled = false;
            }

        }

        private void OnMenuItemClick(object sender, RoutedEventArgs e)
        {

            if (elementForContextMenu == null)
            {
                // No element is right-clicked, do nothing.
                return;
            }

            // Changes only the element's drawing order on the canvas; the view model is not told.
            if ((e.Source == menuItemBringToFront) ||
                 (e.Source == menuItemSendToBack))
            {
                if (e.Source == menuItemBringToFront)
                {
                    tileCanvas.BringToFront(elementForContextMenu);
                }
                else
                {
                    tileCanvas.SendToBack(elementForContextMenu);
                }
            }

            if (e.Source == menuItemDelete)
            {
                // Delete needs the element's Tag to hold an int, which the view model uses to find
                // the object.
                FrameworkElement fe = (FrameworkElement)elementForContextMenu;
                lvm.RemoveObjectFromMap((int) fe.Tag);
            }

        }


        /// <summary>
        /// Records which canvas child the context menu acts on, before the menu opens.
        /// </summary>
        private void tileCanvas_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (tileCanvas.ElementBeingDragged != null)
            {
                // while dragging use the UIElement being written to DataObject
                elementForContextMenu = tileCanvas.ElementBeingDragged;
            }
            else
            {
                // Find just right click. Find UIElement here.
                elementForContextMenu = tileCanvas.FindCanvasChild(e.Source as DependencyObject);
            }

            // The exact type check treats a click on the tile panel as a click on empty map.
            if (elementForContextMenu.GetType() == typeof(Welvaza.MiroZa.FSControls.Lagekarte.TilePanel))
            {
                // null when right click on empty area on the list
                elementForContextMenu = null;
            }
        }

        #endregion

        #endregion

        #region public interface for FStart

        /// <summary>
        /// Same value as GetActZoom, offered as a property.
        /// </summary>
        public int Zoom { get { return tileCanvas.Zoom; } }
        /// <summary>
        /// Centres the map on the given point at the given zoom level without the zoom animation.
        /// </summary>
        public void SetPos(double latitude, double longitude, int zoom)
        {
            tileCanvas.Center(latitude, longitude, zoom);
        }

        /// <summary>
        /// Returns the view location as reported by the tile canvas.
        /// </summary>
        public Point GetPos()
        {
            return tileCanvas.GetActViewLocation(); 
        }

        public int GetActZoom()
        {
            return tileCanvas.Zoom;
        }

        /// <summary>
        /// Returns the tile canvas itself, so callers can change its children directly.
        /// </summary>
        public System.Windows.Controls.Canvas MapCanvas()
        {
           return(tileCanvas);
        }

        #endregion
    }
}
