/*
 * Abstract base for view models that show a tree of FsBaseObject items held in dataroot and change
 * it through an IEinsatzService held in model. Subclasses must assign both fields before DataRoot,
 * ViewList or the editing methods are used, and must implement UpdateViewData. The root's children
 * are exposed directly and through a cached ListCollectionView, and a flattened list is also
 * available. Add, edit, move, delete, index and lock calls are forwarded to the service, while
 * PropertyChanged carries change notification to bindings.
 */
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Welvaza.MiroZa.ViewModel
{
    public abstract class ViewModelBase : System.ComponentModel.INotifyPropertyChanged
    {
        private string displayname;
        /// <summary>
        /// Public root of the shown tree; DataRoot, FlatData and ViewList all dereference it.
        /// </summary>
        public Database.FsBaseObject dataroot;
        protected IEinsatzService model;

        public abstract void UpdateViewData();
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public string DisplayName
        {
            get
            {
                return displayname;
            }
            set
            {
                // Equal values return early, so PropertyChanged fires only on a real change; the
                // notify call sits after the if/else, not inside the else.
                if (value == displayname)
                    return;
                else
                    displayname = value;
                        OnPropertyChanged("DisplayName");
            }
        }

        public virtual ObservableCollection<FsBaseObject> FlatData
        {
            // Flattening runs on every read; this class caches nothing here.
            get { return HierarchicalToFlat.Flatten(dataroot); }
        }

        /// <summary>
        /// returns the child objects of the data root
        /// </summary>
        public ObservableCollection<FsBaseObject> DataRoot
        {
            get
            {
                return dataroot.Childs;
            }
        }

        protected ListCollectionView viewlist;

        public ListCollectionView ViewList
        {
            get
            {
                // Built once on first read and then reused, so later replacing dataroot does not
                // update it; NewViewList exists to rebuild a view.
                if (viewlist == null) viewlist = new ListCollectionView(this.DataRoot);
                return viewlist; 
            }
        }
        /// <summary>
        /// Neue Ansicht über DataRoot, die Filter, Sortierung und Gruppierung der bisherigen übernimmt.
        /// </summary>
        protected ListCollectionView NewViewList()
        {
            // The result is not stored in viewlist; callers decide whether to replace it.
            ListCollectionView neu = new ListCollectionView(this.DataRoot);
            if (viewlist != null)
            {
                neu.Filter = viewlist.Filter;
                if (viewlist.CustomSort != null) neu.CustomSort = viewlist.CustomSort;
                // The same GroupDescription objects are shared between the old and new view.
                foreach (System.ComponentModel.GroupDescription gruppe in viewlist.GroupDescriptions) neu.GroupDescriptions.Add(gruppe);
            }
            return neu;
        }

        public IEinsatzService Model
        {
            get { return model; }
        }

        /// <summary>
        /// Empty hook for subclasses; the base class does nothing with the object.
        /// </summary>
        public virtual void RaisePropertyChanged(FsBaseObject fsbo)
        {
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler first keeps an unsubscribe between the null check and the call
            // from causing a null invocation.
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        public void EditObject(FsBaseObject Object)
        {
            // Runs the object's Edit with the service as its argument.
            Object.Edit.Execute(model);
        }

        public void AddEditObject(FsBaseObject Object, FsBaseObject target)
        {
            FSControls.ObjectEditor oe = new FSControls.ObjectEditor(Object);
            oe.ShowDialog();
            // DialogResult is nullable; the object is added only on true, so cancel or a plain
            // close leaves it unadded.
            if (oe.DialogResult.HasValue)
                if (oe.DialogResult.Value)
                {
                    if (target != null)
                        AddElement(Object, target);
                    else
                        AddElement(Object);
                }
        }

        public void AddElement(FsBaseObject newElement)
        {
            // Passes null as the parent, which is the path AddEditObject takes when target is
            // null.
            model.AddElement(newElement, null);
        }

        public void AddElement(FsBaseObject newElement, FsBaseObject parentElement)
        {
            model.AddElement(newElement, parentElement);
        }

        public void MoveInTree(FsBaseObject dragnode, FsBaseObject targetnode)
        {
            model.MoveInTree(dragnode, targetnode);
        }

        public void DeleteElement(FsBaseObject delElement)
        {
            model.DeleteElement(delElement);
        }

        public int GetNextIndex()
        {
            return model.GetNextIndex();
        }

        public void LockUpdates()
        {
            // UnLockUpdates is the matching call that releases this lock on the service.
            model.LockUpdate();
        }

        public void UnLockUpdates()
        {
            model.UnLockUpdate();
        }

        public void OpenHelp(string page)
        {
            Helper.PublicFunctions.OpenHelp(page);
        }
    }
}
