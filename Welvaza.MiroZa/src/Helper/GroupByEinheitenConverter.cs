/*
 * Value converter that turns a collection of objects into their names for display, showing "Nicht
 * zugeordnet" for an empty collection. Binding back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Welvaza.MiroZa;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;
using System.Collections.ObjectModel;

namespace Welvaza.MiroZa.Helper
{
    public class GroupByEinheitenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // The as cast only accepts an ObservableCollection<FsBaseObject>. Any other value,
            // including null or a different collection type, makes the converter return null.
            ObservableCollection<FsBaseObject> einheiten = value as System.Collections.ObjectModel.ObservableCollection<FsBaseObject>;
            if (einheiten != null)
            {
                if (einheiten.Count == 0)
                {
                    return "Nicht zugeordnet";
                }
                else
                {
                    // The array keeps the collection's order. For example, three objects A, B and
                    // C give {"A","B","C"}.
                    String[] ausgabe = new String[einheiten.Count];
                    int i = 0;
                    foreach (FsBaseObject element in einheiten)
                    {
                        ausgabe[i++] = element.Name;
                    }
                    return ausgabe;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
