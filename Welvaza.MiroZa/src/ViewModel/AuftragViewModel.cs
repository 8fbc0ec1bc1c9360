/*
 * Lists the records from GetAuftraege in a collection view that the user can sort, group and
 * filter, and adds new records through a modal editor. UpdateViewData fills the data and the view
 * when the class is constructed and whenever it is called again. The sort, group and filter
 * methods all act on that view.
 */
namespace Welvaza.MiroZa.ViewModel
{
    using Welvaza.MiroZa.Database;
    using System.ComponentModel;
    using Helper;
    using Interfaces;
    using FSControls;
    using static Helper.FsEnums;

    public class AuftragViewModel : ViewModelBase
    {
        public AuftragViewModel(IEinsatzService Model)
        {
            DisplayName = "S1";
            model = Model;
            this.UpdateViewData();
        }
        public override void UpdateViewData()
        {
            dataroot = model.GetAuftraege();
            // The new view keeps the sort, grouping and filter of the previous one.
            viewlist = NewViewList();
            OnPropertyChanged("DataRoot");
            OnPropertyChanged("FlatData");
            OnPropertyChanged("ViewList");
        }

        public void newAuftrag()
        {
            Auftrag newOrder = new Auftrag();
            ObjectEditor editor = new ObjectEditor(newOrder);
            // ShowDialog returns a nullable bool, and only an explicit true adds the record, so
            // cancelling or closing the window drops the new object.
            if(editor.ShowDialog() == true)
            {
                AddElement(newOrder);
            }
        }

        public void SortByName()
        {
            // Sorting by name also removes any grouping, so the list comes back flat.
            ViewList.CustomSort = new SortName();
            ViewList.GroupDescriptions.Clear();
        }

        public void GroupByStatus()
        {
            ViewList.GroupDescriptions.Clear();
            ViewList.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription { PropertyName = "Status" });
        }
        string actFilter = string.Empty;
        public void FilterStatus(string status)
        {
            // "Alle" removes the filter. Any other string keeps only items whose Status equals it
            // exactly, with case counted.
            if (status == "Alle")
            {
                actFilter = string.Empty;
                ViewList.Filter = null;    
                return;
            }
            actFilter = status;
            ViewList.Filter = IsSelectedState;
        }

        private bool IsSelectedState(object obj)
        {
            // While a filter is set, items that are not TactDataObject are always hidden.
            if(obj is TactDataObject && (obj as TactDataObject).Status == actFilter)
                return true;
            return false;
        }
        public void GroupByEinheit()
        {
            ViewList.GroupDescriptions.Clear();
            ViewList.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("Empfaenger", new GroupByEinheitenConverter()));
        }
    }
}
