/*
 * Offers the whole model tree, but its FlatData lists only the TactDataObject items in it.
 * UpdateViewData reloads the root and raises the change events, and each read of FlatData then
 * builds a new filtered list.
 */
using System.Collections.ObjectModel;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.FSControls;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;

namespace Welvaza.MiroZa.ViewModel
{
    public class ReminderViewModel : ViewModelBase
    {
        public ReminderViewModel(IEinsatzService Model)
        {
            DisplayName = "Log";
            model = Model;
            UpdateViewData();
        }

        public override void UpdateViewData()
        {
            dataroot = model.GetRoot();
            OnPropertyChanged("DataRoot");      // bei Änderung Event an UI
            OnPropertyChanged("FlatData"); 	    //             -"-              
        }

        public override ObservableCollection<FsBaseObject> FlatData
        {
            get
            {
                // A new collection is built on every read, so the binding gets a fresh list after
                // each FlatData change event.
                ObservableCollection<FsBaseObject> _flatdata = new ObservableCollection<FsBaseObject>();
                
                //flatdata filtern nach einzutragenden Items
                foreach (FsBaseObject item in HierarchicalToFlat.Flatten(dataroot))
                {
                    if (item is TactDataObject)
                    {
                        _flatdata.Add(item);
                    }
                }
                return _flatdata;
            }
        }
    }
}
