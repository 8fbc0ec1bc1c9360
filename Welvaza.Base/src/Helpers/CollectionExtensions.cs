using System;
using System.Collections.ObjectModel;

namespace Welvaza.Base.Helpers
{
    /// <summary>
    /// Erweiterungen für Auflistungen.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Sortiert die Auflistung an Ort und Stelle nach IComparable.CompareTo, stabil und mit Move,
        /// damit gebundene Ansichten ihre Elemente behalten. Eine sortierte Auflistung bleibt unberührt.
        /// </summary>
        public static void BubbleSort<T>(this ObservableCollection<T> collection) where T : IComparable
        {
            for (int ende = collection.Count - 1; ende > 0; ende--)
            {
                for (int i = 0; i < ende; i++)
                {
                    if (collection[i].CompareTo(collection[i + 1]) > 0)
                    {
                        collection.Move(i, i + 1);
                    }
                }
            }
        }
    }
}
