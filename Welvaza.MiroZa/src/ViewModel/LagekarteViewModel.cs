/*
 * Builds and maintains the tabbed map views for the data root. Objects implementing
 * IDrawableObject are sorted by their 1-based MapNumber into the Maps collections, and Tis holds
 * one tab per collection. Tab 0 shows a WPF Lagekarte bound to Maps[0], and each later tab shows a
 * WindowsFormsHost around a NewMiroZaLagekarte that is fed the drawables of its map. Edits made in
 * those hosted controls arrive through their events, are translated back into ViewDrawingObject or
 * TaktischesElement instances, and are passed to the service. A MapNumber change in the data root
 * triggers UpdateViewData, which refills the collections and refreshes the tab contents.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections;

using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Events;
using Welvaza.MiroZa.Interfaces;
using Welvaza.MiroZa.FSControls.Lagekarte;
using Welvaza.MiroZa.View;

namespace Welvaza.MiroZa.ViewModel
{
    /// <summary>
    /// LagekarteViewModel
    /// </summary>
    public class LagekarteViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Set by MoveObjectOnMap so that the next UpdateViewData call returns at once and skips
        /// one rebuild; that call clears it again.
        /// </summary>
        private bool ignoreUpdate;

        /// <summary>
        /// Last successful render of the first map, returned by Map1Image while the canvas has zero
        /// width or height.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapSource lastImage;

        /// <summary>
        /// Index n holds the objects whose MapNumber is n+1; SetViewData always creates at least
        /// two entries.
        /// </summary>
        private ObservableCollection<NamedObservableCollection<object>> maps
            = new ObservableCollection<NamedObservableCollection<object>>();

        /// <summary>
        /// Kept parallel to maps: tab 0 holds the WPF Lagekarte, tab n holds a WindowsFormsHost
        /// around the NewMiroZaLagekarte for maps[n].
        /// </summary>
        private ObservableCollection<TabItem> tis = new ObservableCollection<TabItem>();
        #endregion

        #region Constructor
        /// <summary>
        /// Subscribes to ChildChanged before building, so later MapNumber changes refresh the
        /// views; SetViewData runs only here, and every later refresh goes through UpdateViewData.
        /// </summary>
        public LagekarteViewModel(IEinsatzService Model)
        {
            DisplayName = "S1";
            model = Model;
            dataroot = model.GetRoot();
            dataroot.ChildChanged += dataroot_ChildChanged;
            SetViewData();
        }
        void dataroot_ChildChanged(object sender, Events.ChildChangedEventArgs e)
        {
            
            // Other property changes are ignored here, so only moving an object to another map
            // refreshes the tabs.
            if (e.PropertyName == "MapNumber"){ //only mapnumber changed
                UpdateViewData();
            
            }
            
        }
        #endregion

        private void SetViewData()
        {
            maps.Add(new NamedObservableCollection<object>("Karte 1"));
            maps.Add(new NamedObservableCollection<object>("Ansicht 1"));

            #region Karten befuellen
            // Objects that are not drawable, or whose MapNumber is 0 or less, are left off every
            // map.
            foreach (FsBaseObject child in FlatData)
            {

                IDrawableObject drawableObject = child as IDrawableObject;
                if (drawableObject != null && drawableObject.MapNumber > 0)
                {
                    // Grows maps up to the MapNumber: with two entries and MapNumber 4, i1 runs
                    // from 0 to 3 and adds "Ansicht 2" and "Ansicht 3", so the object lands in
                    // maps[3].
                    if (drawableObject.MapNumber > maps.Count)
                    {
                        for (int i1 = 0; i1 < drawableObject.MapNumber; i1++)
                        {
                            if (i1 > maps.Count - 1)
                            {
                                maps.Add(new NamedObservableCollection<object>("Ansicht "+i1.ToString()));
                            }
                        }
                    }
                    maps[drawableObject.MapNumber - 1].Add(child);
                }   
            }
            #endregion

            #region Karte: TabItem
            NamedObservableCollection<object> map = Maps[0];

            TabItem item = new TabItem();
            item.Header = map.Name;

            // The first map is always the WPF control with map number 1; it reads its objects
            // through the DataContext binding instead of a copied list.
            Lagekarte lk = new Lagekarte(this,1);
            
            lk.DataContext = map;
            item.Content = lk;

            tis.Add(item);
            #endregion

            #region Ansichten: TabItems
            // Starts at 1 because tab 0 was created above, which keeps tis index-aligned with
            // maps.
            for (int i = 1; i <= Maps.Count - 1; i++)
            {
                WindowsFormsHost host = new WindowsFormsHost();

                // Map numbers are 1-based, so collection i is shown by the control for map i+1.
                NewMiroZaLagekarte newLk = new NewMiroZaLagekarte(i+1,this);
                newLk.ObjectDropped += Oldlk_ObjectDropped;
                newLk.ObjectSelected += Oldlk_ObjectSelected;
                newLk.ObjectDeleted += Oldlk_ObjectDeleted;
                newLk.GraphObjectAdded += Oldlk_GraphObjectAdded;
                newLk.TactObjectAdded += Oldlk_TactObjectAdded;
                newLk.ProjectChanged += Oldlk_ProjectChanged;
                newLk.MapUpdated += Oldlk_MapUpdated;

                // The hosted control receives the MirozaDrawable of each ViewDrawingObject and
                // each TaktischesElement as it is; other object types are dropped.
                ArrayList NewList = new ArrayList();
                foreach (object o in Maps[i])
                {
                    if (o is ViewDrawingObject)
                    {
                        ViewDrawingObject drawob = o as ViewDrawingObject;
                        if (drawob != null) NewList.Add(drawob.MirozaDrawable);
                    }
                    if (o is TaktischesElement)
                    {
                        TaktischesElement neu = o as TaktischesElement;
                        if (neu != null) NewList.Add(neu);
                    }
                    newLk.Project = NewList;
                }     
                host.Child = newLk;

                TabItem newTi = new TabItem();
                newTi.Header = Maps[i].Name;
                newTi.Content = host;

                tis.Add(newTi);
            }
                
            #endregion
        }

        #region Properties

        public ObservableCollection<NamedObservableCollection<object>> Maps
        {
            get { return maps; }
        }

        public ObservableCollection<TabItem> Tis
        {
            get { return tis; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Appends an empty collection named after its index, plus a matching hosted tab, so maps
        /// and tis stay aligned; UpdateViewData calls it while an object's MapNumber exceeds the
        /// map count.
        /// </summary>
        public void AddMap()
        {
            int i1 = Maps.Count;
            NamedObservableCollection<object> map = new NamedObservableCollection<object>("Ansicht "+i1.ToString());
            maps.Add(map);

            TabItem item = new TabItem();
            WindowsFormsHost host = new WindowsFormsHost();

            NewMiroZaLagekarte newLk = new NewMiroZaLagekarte(i1+1, this);
            newLk.ObjectDropped += Oldlk_ObjectDropped;
            newLk.ObjectSelected += Oldlk_ObjectSelected;
            newLk.ObjectDeleted += Oldlk_ObjectDeleted;
            newLk.GraphObjectAdded += Oldlk_GraphObjectAdded;
            newLk.TactObjectAdded += Oldlk_TactObjectAdded;
            newLk.ProjectChanged += Oldlk_ProjectChanged;
            newLk.MapUpdated += Oldlk_MapUpdated;

            // The new collection is still empty here, so the control starts with an empty project.
            newLk.Project = new System.Collections.ArrayList(Maps[i1]);

            host.Child = newLk;

            item = new TabItem();
            item.Header = Maps[i1].Name;
            item.Content = host;

            tis.Add(item);
        }

        /// <summary>
        /// Sets ignoreUpdate before forwarding, so the refresh this move triggers does not rebuild
        /// the views.
        /// </summary>
        public void MoveObjectOnMap(int index, double longitude, double latitude)
        {
            ignoreUpdate = true;
            model.MoveObjectOnMap(index, longitude, latitude);
        }

        public void AddObjectToMap(int index, int mapnr, Point location)
        {
            model.AddObjectToMap(index, mapnr, location);
        }

        public void RemoveObjectFromMap(int index)
        {
            model.RemoveObjectFromMap(index);
        }
        #endregion
            
        #region Event Handler
        void Oldlk_ObjectDropped(object sender, System.Windows.Forms.DragEventArgs e)
        {
            
        }

        /// <summary>
        /// Translates the control's element list into data objects: TaktischesElement items pass
        /// through, IFSoftGraphics shapes are replaced by the ViewDrawingObject that wraps them
        /// (null when none is found), and anything else is dropped.
        /// </summary>
        void Oldlk_ProjectChanged(object sender, ArrayList elements)
        {
            ArrayList send = new ArrayList();
            foreach (object element in elements)
            {
                if (element is TaktischesElement) 
                {
                    send.Add(element); 
                }
                else 
                {
                    if (element is MiroZaClassLibrary.IFSoftGraphics) send.Add(GetVdoFromOldShape(element));
                }
            }
            model.ViewObjectsChanged(send);
        }        

        void Oldlk_TactObjectAdded(object sender, MiroZaClassLibrary.MiroZaZeichen theZeichen, int mapId, float imgSize)
        {
            
        }

        /// <summary>
        /// Wraps a new shape in a ViewDrawingObject that carries the shape's own map id, then adds
        /// it to the service with a null second argument.
        /// </summary>
        void Oldlk_GraphObjectAdded(object sender, object addedGraphObject)
        {
            MiroZaClassLibrary.IFSoftGraphics graphObject = addedGraphObject as MiroZaClassLibrary.IFSoftGraphics;
            if (graphObject != null)
            {
                ViewDrawingObject vdo = new ViewDrawingObject();
                vdo.MirozaDrawable = addedGraphObject;
                vdo.MapNumber = graphObject.getMapId();
                model.AddElement(vdo, null);
            }
        }

        /// <summary>
        /// Uses the same translation as Oldlk_ProjectChanged, but passes the result to
        /// RemoveViewObjects.
        /// </summary>
        void Oldlk_ObjectDeleted(object sender, ArrayList elements)
        {
            ArrayList send = new ArrayList();
            foreach (object element in elements)
            {
                if (element is TaktischesElement)
                {
                    send.Add(element);
                }
                else
                {
                    if (element is MiroZaClassLibrary.IFSoftGraphics) send.Add(GetVdoFromOldShape(element));
                }
            }
            model.RemoveViewObjects(send);
        }
        void Oldlk_MapUpdated(object sender, System.Drawing.Bitmap theMap)
        {

        }

        void Oldlk_ObjectSelected(object sender, object selectedObject)
        {

        }
        #endregion

        public override void UpdateViewData()
        {

            // Only one call is skipped for each MoveObjectOnMap.
            if (ignoreUpdate)
            {
                ignoreUpdate = false;
                return;
            }
            
            // Zoom and position are read from the current tab 0 control before it is replaced,
            // then applied to the new control so the view keeps its place.
            int actzoom = ((Lagekarte)tis[0].Content).GetActZoom();
            Point actPos = ((Lagekarte)tis[0].Content).GetPos();

            // Refetches the root and clears every collection, so all objects are sorted again from
            // scratch; the existing hosted tabs are reused.
            dataroot = model.GetRoot();

            foreach (NamedObservableCollection<object> karte in Maps)
            {
                karte.Clear();
            }
            
            foreach (FsBaseObject child in FlatData)
            {

                IDrawableObject drawableObject = child as IDrawableObject;
                if (drawableObject != null && drawableObject.MapNumber > 0)
                {
                    // AddMap adds both the collection and its tab, so tis stays aligned for the
                    // loop below.
                    while (drawableObject.MapNumber > maps.Count)
                    {
                        AddMap();
                    }
                    maps[drawableObject.MapNumber - 1].Add(child);
                    
                }
                
            }
            
            int i = 0;
            
            #region Karte: TabItem
            NamedObservableCollection<object> map = Maps[0];

            TabItem item = new TabItem();
            item.Header = map.Name;

            Lagekarte lk = new Lagekarte(this,1);
            lk.DataContext = map;

            item.Content = lk;
            // Selection is copied before the old tab is removed, so the first tab stays selected
            // if it was.
            item.IsSelected = tis[0].IsSelected;
            tis.RemoveAt(0);
            tis.Insert(0, item);

            ((Lagekarte)tis[0].Content).SetPos(actPos.Y, actPos.X, actzoom);
            #endregion
            
            #region Ansichten: TabItems
            
            // i tracks the tab index, so tab 0, which holds the WPF control, is skipped and each
            // later tab gets the objects of Maps[i].
            foreach (TabItem ti in Tis)
            {
                if (i != 0) 
                {
                    ArrayList NewList = new ArrayList();
                    foreach (object o in Maps[i])
                    {
                        if (o is ViewDrawingObject)
                        {
                            ViewDrawingObject drawob = o as ViewDrawingObject;
                            if (drawob != null) NewList.Add(drawob.MirozaDrawable);
                        }
                        if (o is TaktischesElement)
                        {
                            TaktischesElement neu = o as TaktischesElement;
                            if (neu != null) NewList.Add(neu);
                        }
                    }
                    ((ti.Content as WindowsFormsHost).Child as NewMiroZaLagekarte).Project = NewList;
                }
                i++;
            }
            #endregion

        }

        /// <summary>
        /// Renders the first map's tile canvas to a 96 DPI bitmap; a zero-size canvas falls back to
        /// the last render, and then to a packed application resource.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource Map1Image
        {
            get
            {
                Canvas innerCv = (tis[0].Content as Lagekarte).tileCanvas;
                if (innerCv != null && innerCv.ActualHeight != 0 && innerCv.ActualWidth != 0)
                {
                    RenderTargetBitmap bitmap = new RenderTargetBitmap((int)innerCv.ActualWidth, (int)innerCv.ActualHeight, 96, 96, PixelFormats.Pbgra32);
                    bitmap.Render(innerCv);
                    lastImage = bitmap;
                    return bitmap;
                }
                if (lastImage != null)
                {
                    return lastImage;
                }
                else
                {
                    return new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/Resources/elriniaico.png"));
                }               
            }
        }


        /// <summary>
        /// Looks for the ViewDrawingObject whose MirozaDrawable is the same reference as the given
        /// shape, searching only the collection at the shape's map id minus one; a non-shape or an
        /// unmatched shape yields null.
        /// </summary>
        public ViewDrawingObject GetVdoFromOldShape(object deletedObject)
        {
            MiroZaClassLibrary.IFSoftGraphics deletedGraphObject = deletedObject as MiroZaClassLibrary.IFSoftGraphics;
            if (deletedGraphObject != null)
            {
                int mapnr = deletedGraphObject.getMapId() - 1;
                foreach (object o in Maps[mapnr])
                {
                    if (o is ViewDrawingObject && (o as ViewDrawingObject).MirozaDrawable == deletedObject)
                    {
                        return o as ViewDrawingObject;
                    }
                }
            }
            return null;   
        }

    }
}
