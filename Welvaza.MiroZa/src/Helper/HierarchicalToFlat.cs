/*
 * Flattens an object tree into one collection in depth-first pre-order.
 */
using Welvaza.MiroZa;
using System.Collections.ObjectModel;
using Welvaza.MiroZa.Database;

namespace Welvaza.MiroZa.Helper
{
    ///<summary>
    /// Klasse zur Umwandlung von hierarchischen Baumstrukturen in flache Strukturen.
    ///</summary>
    public static class HierarchicalToFlat
    {
        /// <summary>
        /// The root itself is not included. For example, a root with children A (which has child
        /// A1) and B yields A, A1, B. Each call returns a new collection.
        /// </summary>
        internal static ObservableCollection<FsBaseObject> Flatten(FsBaseObject ObjectToFlatten)
        {
            ObservableCollection<FsBaseObject> flat = new ObservableCollection<FsBaseObject>();
            addChilds(ObjectToFlatten, flat);
            return flat;
        }

        /// <summary>
        /// Each child is added before its own children, and recursion depth equals tree depth.
        /// </summary>
        private static void addChilds(FsBaseObject parent, ObservableCollection<FsBaseObject> collection)
        {
            foreach (FsBaseObject child in parent.Childs)
            {
                collection.Add(child);
                addChilds(child, collection);
            }
        }
    }
}
