/*
 * Shows the entries from GetEtb in a collection view and lets the user create manual entries, and
 * additions tied to a parent entry, through a modal editor. UpdateViewData replaces both the data
 * and the view and announces DataRoot, FlatData and ViewList. The sort, group and filter methods
 * then work on that view, and a single filter string is held in actFilter. ClearEtb only passes
 * the call to the service and does not rebuild the view itself.
 */
namespace Welvaza.MiroZa.ViewModel
{
    using Welvaza.MiroZa.Database;
    using System.ComponentModel;
    using Helper;
    using Interfaces;
    using FSControls;
    using static Helper.FsEnums;

    public class EtbViewModel : ViewModelBase
    {
        public EtbViewModel(IEinsatzService Model)
        {
            DisplayName = "S1";
            model = Model;
            this.UpdateViewData();
        }
        public override void UpdateViewData()
        {
            dataroot = model.GetEtb();
            viewlist = NewViewList();
            OnPropertyChanged("DataRoot");
            OnPropertyChanged("FlatData");
            OnPropertyChanged("ViewList");
        }

        public void newManualEntry()
        {
            EtbEintrag newEntry = new EtbEintrag();
            // The entry is marked neu while it is being edited. Only a confirmed dialog moves it
            // to erstellt and adds it, so a cancelled entry is discarded.
            newEntry.Art = EtbTyp.Manuell;
            newEntry.Status = EtbEntryState.neu.ToString();
            ObjectEditor editor = new ObjectEditor(newEntry);
            if (editor.ShowDialog() == true)
            {
                newEntry.Status = EtbEntryState.erstellt.ToString();
                AddElement(newEntry, null);
            }
        }

        public void newErgaenzung(int parent)
        {
            EtbEintrag newErgaenzung = new EtbEintrag();
            newErgaenzung.Art = EtbTyp.Ergaenzung;
            // parent is stored as given, with no check that an entry with that number exists.
            newErgaenzung.ParentEntry = parent;
            newErgaenzung.Status = EtbEntryState.neu.ToString();
            ObjectEditor editor = new ObjectEditor(newErgaenzung);
            if (editor.ShowDialog() == true)
            {
                newErgaenzung.Status = EtbEntryState.erstellt.ToString();
                AddElement(newErgaenzung, null);
            }
        }

        public void ClearEtb()
        {
            model.ClearEtb();
        }

        public void SortByName()
        {
            ViewList.CustomSort = new SortName();
            ViewList.GroupDescriptions.Clear();
        }

        public void GroupByType()
        {
            ViewList.GroupDescriptions.Clear();
            ViewList.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription { PropertyName = "Art" });
        }
        string actFilter = string.Empty;
        public void FilterType(string type)
        {
            // type is compared with the enum name of Art, so "Manuell" keeps only entries whose
            // Art is EtbTyp.Manuell.
            if (type == "Alle")
            {
                actFilter = string.Empty;
                ViewList.Filter = null;    
                return;
            }
            actFilter = type;
            ViewList.Filter = IsSelectedState;
        }

        private bool IsSelectedState(object obj)
        {
            if(obj is EtbEintrag )
            {
                if((obj as EtbEintrag).Art.ToString() == actFilter)
                    return true;
            }
            return false;
        }

        public void GroupByErgaenz()
        {
            ViewList.GroupDescriptions.Clear();
            // With an empty property name, WPF passes each whole entry to GroupByErgaenzConverter,
            // which works out its group key.
            ViewList.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("", new GroupByErgaenzConverter()));
        }
    }
}
