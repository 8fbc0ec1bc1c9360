/*
 * An observable collection that also carries a settable name, given at construction, to label the
 * list it holds.
 */
using System.Collections.ObjectModel;

namespace Welvaza.MiroZa.ViewModel
{
    public class NamedObservableCollection<T> : ObservableCollection<T>
    {
        private string name;

        public NamedObservableCollection(string Name)
        {
            this.name = Name;
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }
}
