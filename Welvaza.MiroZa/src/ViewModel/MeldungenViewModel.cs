/*
 * Lists incoming messages in a view that can be filtered, sorted and grouped. Two filters combine
 * in IsSelectedState: the chosen Vorrangstufe held in actFilter and the set of Sichter names in
 * SichterFilter. FilterType and setSichterFilter each change one of them and refresh the view.
 * UpdateViewData rebuilds the view from the model's messages and must attach the filter again,
 * because the filter belongs to the view object.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.FSControls;
using Welvaza.MiroZa.Helper;
using Welvaza.MiroZa.Interfaces;
using System.Windows.Data;

namespace Welvaza.MiroZa.ViewModel
{
    public class MeldungenViewModel : ViewModelBase
    {
        /// <summary>
        /// Empty means no priority filter; otherwise the text must equal the name of a message's
        /// Vorrangstufe.
        /// </summary>
        string actFilter = string.Empty;
        ObservableCollection<string> SichterFilter = new ObservableCollection<string>();
        
        public MeldungenViewModel(IEinsatzService Model)
        {
            DisplayName = "TBB";
            model = Model;
            UpdateViewData();
        }

        public void newMeldung()
        {
            // The receipt time is preset; the message is added only when the editor is confirmed.
            Meldung child = new Meldung();
            child.Eingang = DateTime.Now;
            ObjectEditor editor = new ObjectEditor(child);
            if (editor.ShowDialog() == true)
            {
                AddElement(child);
            }
        }

        public void ClearMeldungen()
        {
            model.ClearMeldungen();
        }

        public void SortByName()
        {
            // A custom sort with the groups cleared gives one flat list ordered by SortName.
            this.ViewList.CustomSort = new SortName();
            this.ViewList.GroupDescriptions.Clear();
        }

        public void GroupByTypeVor()
        {
            this.ViewList.GroupDescriptions.Clear();
            this.ViewList.GroupDescriptions.Add(new PropertyGroupDescription("Vorrangstufe"));
        }

        public void FilterType(string type)
        {
            if (type == "Alle")
            {
                actFilter = string.Empty;
            }
            else
            {
                actFilter = type;
            }
            this.ViewList.Refresh();
        }

        public void setSichterFilter (ObservableCollection<string> filter)
        {
            // The collection is taken by reference; later changes to it show only after the next
            // refresh.
            this.SichterFilter = filter;
            this.ViewList.Refresh();
        }

        private bool IsSelectedState(object obj)
        {
            if (obj is Meldung)
            {
                Meldung child = obj as Meldung;

                //Alle Meldungen anzeigen:
                if (child.Sichter.Contains("alle"))
                {
                    if ((this.actFilter == string.Empty || child.Vorrangstufe.ToString() == this.actFilter)) //Vorangstufe
                    {
                        return true;
                    }
                }

                // A message also passes when any selected entry contains "alle" or is contained in
                // the message's Sichter, and the priority matches. With nothing selected, only
                // messages for "alle" pass. Example: selection {"S2"}, a message whose Sichter
                // holds "S2", empty priority filter: the message is shown.
                foreach (var item in this.SichterFilter)
                {
                    if(item.Contains("alle") || child.Sichter.Contains(item))
                    {
                        if ((this.actFilter == string.Empty || child.Vorrangstufe.ToString() == this.actFilter)) //Vorangstufe
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        
        public override void UpdateViewData()
        {
            dataroot = model.GetMeldungen();       
            // The new view keeps the sort and grouping of the previous one; the filter is set
            // again.
            viewlist = NewViewList();
            viewlist.Filter = IsSelectedState;
            OnPropertyChanged("DataRoot");      // bei Änderung Event an UI
            OnPropertyChanged("FlatData"); 	    //             -"-               
            OnPropertyChanged("ViewList");
        }
    }
}
