/*
 * Builds a tree for display from the data returned by GetPersonal. Each KoordinationTreeObject
 * wraps one element and sorts that element's children by their Art text. Children of type
 * StelleEinrichtung become nested tree nodes built the same way, and every other child lands in
 * one of five flat lists. UpdateViewData creates a fresh tree from the new data on each call and
 * raises KoordRoot so that bound views pick up the replacement.
 */
namespace Welvaza.MiroZa.ViewModel
{
    using Welvaza.MiroZa.Database;
    using Interfaces;

    public class KoordinationViewModel : ViewModelBase
    {
        /// <summary>
        /// Every UpdateViewData call replaces this tree rather than changing it, so bindings see
        /// the new tree only through the KoordRoot notification.
        /// </summary>
        KoordinationTreeObject koordroot;
        
        public KoordinationViewModel(IEinsatzService Model)
        {
            DisplayName = "S1";
            model = Model;
            this.UpdateViewData();
        }

        public KoordinationTreeObject KoordRoot
        {
            get { return koordroot; }
        }
        public override void UpdateViewData()
        {
            dataroot = model.GetPersonal();
            koordroot = new KoordinationTreeObject(dataroot);
            OnPropertyChanged("DataRoot");
            OnPropertyChanged("FlatData");
            OnPropertyChanged("KoordRoot");
        }
    }

    public class KoordinationTreeObject
    {
        FsBaseObject stelle;
        System.Collections.ObjectModel.ObservableCollection<KoordinationTreeObject> childs=new System.Collections.ObjectModel.ObservableCollection<KoordinationTreeObject>();
        System.Collections.ObjectModel.ObservableCollection<FsBaseObject> taktform = new System.Collections.ObjectModel.ObservableCollection<FsBaseObject>();
        System.Collections.ObjectModel.ObservableCollection<FsBaseObject> gebaeude = new System.Collections.ObjectModel.ObservableCollection<FsBaseObject>();
        System.Collections.ObjectModel.ObservableCollection<FsBaseObject> fahrzger = new System.Collections.ObjectModel.ObservableCollection<FsBaseObject>();
        System.Collections.ObjectModel.ObservableCollection<FsBaseObject> personen = new System.Collections.ObjectModel.ObservableCollection<FsBaseObject>();
        System.Collections.ObjectModel.ObservableCollection<FsBaseObject> sonstige = new System.Collections.ObjectModel.ObservableCollection<FsBaseObject>();
        public KoordinationTreeObject(FsBaseObject element)
        {
            stelle = element;
            // The whole subtree is built here, eagerly and by recursion, before the constructor
            // returns, so the cost of construction grows with the size of the hierarchy.
            SplitElements(element);
        }
        public System.Collections.ObjectModel.ObservableCollection<KoordinationTreeObject> Childs
        {
            get { return childs; }
        }
        public FsBaseObject Stelle
        {
            get { return stelle; }
        }
        public System.Collections.ObjectModel.ObservableCollection<FsBaseObject> FahrzGer
        {
            get { return fahrzger; }
        }
        public System.Collections.ObjectModel.ObservableCollection<FsBaseObject> TaktForm
        {
            get { return taktform; }
        }
        public System.Collections.ObjectModel.ObservableCollection<FsBaseObject> Gebaeude
        {
            get { return gebaeude; }
        }

        public System.Collections.ObjectModel.ObservableCollection<FsBaseObject> Personen
        {
            get { return personen; }
        }

        public System.Collections.ObjectModel.ObservableCollection<FsBaseObject> Sonstige
        {
            get { return sonstige; }
        }

        public void SplitElements(FsBaseObject element)
        {
            // foreach casts each child to TaktischesElement, so a child of any other type throws
            // InvalidCastException. Each call appends to the lists without clearing them first.
            foreach (TaktischesElement elem in element.Childs)
            {
                // For example, children whose Art is Person, StelleEinrichtung and some unlisted
                // value give one item in Personen, one nested node in Childs and one item in
                // Sonstige. Matching is exact and counts case.
                switch (elem.Art)
                {
                    case "StelleEinrichtung":
                        childs.Add(new KoordinationTreeObject(elem));
                        break;
                    case "TaktischeFormation":
                        taktform.Add(elem);
                        break;
                    case "Gebaeude":
                        gebaeude.Add(elem);
                        break;
                    case "FahrzeugeGeraete":
                        fahrzger.Add(elem);
                        break;
                    case "Person":
                        personen.Add(elem);
                        break;
                    default:
                        sonstige.Add(elem);
                        break;
                }
            }
        }
    }
}
