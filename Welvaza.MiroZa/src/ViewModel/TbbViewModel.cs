/*
 * Lists TBB entries in a view that can be sorted by name, grouped by type or by supplement, and
 * filtered by type. New entries are made in an editor dialog and added only when the dialog is
 * confirmed. UpdateViewData rebuilds the view from the model's entries and raises the change
 * events.
 */
using System;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.FSControls;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;
using System.Windows.Data;

namespace Welvaza.MiroZa.ViewModel
{
    public class TbbViewModel : ViewModelBase
    {
        /// <summary>
        /// Name of the TbbTyp value to show; empty means every type.
        /// </summary>
        string actFilter = string.Empty;
        
        public TbbViewModel(IEinsatzService Model)
        {
            DisplayName = "TBB";
            model = Model;
            UpdateViewData();
        }

        public void newManualEntry()
        {
            TbbEintrag child = new TbbEintrag();
            child.Art = FsEnums.TbbTyp.Manuell;
            // The status is "neu" while the editor is open and becomes "erstellt" only on
            // confirmation; a cancelled entry is dropped.
            child.Status = Enum.GetName(typeof(FsEnums.TbbEntryState), FsEnums.TbbEntryState.neu);
            ObjectEditor editor = new ObjectEditor(child);
            if (editor.ShowDialog() == true)
            {
                child.Status = Enum.GetName(typeof(FsEnums.TbbEntryState), FsEnums.TbbEntryState.erstellt);
                AddElement(child);
            }
        }
        public void newErgaenzung(int parent)
        {
            TbbEintrag child = new TbbEintrag();
            child.Art = FsEnums.TbbTyp.Ergaenzung;
            // The supplement points to the entry it extends through ParentEntry.
            child.ParentEntry = parent;
            child.Status = Enum.GetName(typeof(FsEnums.TbbEntryState), FsEnums.TbbEntryState.neu);
            ObjectEditor editor = new ObjectEditor(child);
            if (editor.ShowDialog() == true)
            {
                child.Status = Enum.GetName(typeof(FsEnums.TbbEntryState), FsEnums.TbbEntryState.erstellt);
                AddElement(child);
            }
        }

        public void ClearTbb()
        {
            model.ClearTbb();
        }

        public void SortByName()
        {
           this.ViewList.CustomSort = new SortName();          
           this.ViewList.GroupDescriptions.Clear();
        }

        public void GroupByType()
        {
            this.ViewList.GroupDescriptions.Clear();
            this.ViewList.GroupDescriptions.Add(new PropertyGroupDescription("Art"));
        }

        public void FilterType(string type)
        {
            if (type == "Alle")
            {
                actFilter = string.Empty;
                // Assigning Filter makes the view refresh, so no explicit Refresh is needed; null
                // shows every item.
                this.ViewList.Filter = null;
            }
            else
            {
                actFilter = type;
                this.ViewList.Filter = IsSelectedState;
            }                   
        }

        private bool IsSelectedState(object obj)
        {
            if (obj is TbbEintrag)
            {
                TbbEintrag eintrag = obj as TbbEintrag;
                // Compares the enum name, e.g. an entry whose Art is Manuell passes when the
                // filter text is "Manuell".
                if (eintrag.Art.ToString() == actFilter)
                {
                    return true;
                }
            }
            return false;
        }

        public void GroupByErgaenz()
        {
            this.ViewList.GroupDescriptions.Clear();
            // An empty property path hands each whole entry to the converter, which picks its
            // group.
            this.ViewList.GroupDescriptions.Add(new PropertyGroupDescription("", new GroupByErgaenzConverter()));
        }

        public override void UpdateViewData()
        {
            dataroot = model.GetTbb();       
            // The new view keeps the sort, grouping and filter of the previous one.
            viewlist = NewViewList();
            OnPropertyChanged("DataRoot");      // bei Änderung Event an UI
            OnPropertyChanged("FlatData"); 	    //             -"-               
            OnPropertyChanged("ViewList");
        }
        
    }
}
