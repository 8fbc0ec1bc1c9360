/*
 * Value converter that totals the strength of the items in a grouped view, plus two comparers that
 * order objects by Name or by Status.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Welvaza.MiroZa;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;
using System.Collections;

namespace Welvaza.MiroZa.Helper
{
    public class StaerkeGroupSubTotalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            System.Windows.Data.CollectionViewGroup group = value as System.Windows.Data.CollectionViewGroup;
            // Only the parameter "Status" produces a total; any other parameter gives an empty
            // string. The parameter must not be null, since ToString is called on it.
            if (parameter.ToString() == "Status")
            {
                Staerke sumGesamtstaerke = new Staerke();
                foreach (FsBaseObject element in group.Items)
                {
                    // Each item adds its GesamtStaerke minus its SubStaerke, using Staerke's
                    // operators, on top of a newly constructed Staerke.
                    sumGesamtstaerke += (element.GesamtStaerke - element.SubStaerke);
                }
                return sumGesamtstaerke;
            }
            else
            {
                return "";
            }
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Orders by Name using String.CompareTo, which compares with the current culture's rules.
    /// </summary>
    public class SortName : IComparer
    {
        public int Compare(object x, object y)
        {
            if (!(x is FsBaseObject) && !(y is FsBaseObject))
            {
                throw new ArgumentException("Sort can only sort Auftrag objects.");
            }
            return ((FsBaseObject)x).Name.CompareTo(((FsBaseObject)y).Name);
        }
    }
    /// <summary>
    /// Orders by Status using the CompareTo of the Status property's type.
    /// </summary>
    public class SortStatus : IComparer
    {
        public int Compare(object x, object y)
        {
            if (!(x is TactDataObject) && !(y is TactDataObject))
            {
                throw new ArgumentException("Sort can only sort Auftrag objects.");
            }
            return ((TactDataObject)x).Status.CompareTo(((TactDataObject)y).Status);
        }
    }
}
