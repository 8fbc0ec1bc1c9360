/*
 * Value converter that gives ETB and TBB entries a group key, so that an entry that was
 * supplemented and its supplements fall into the same "Eintrag N" group. Entries without
 * supplements share "keine Ergänzung".
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Welvaza.MiroZa;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;

namespace Welvaza.MiroZa.Helper
{
    public class GroupByErgaenzConverter : IValueConverter
    {
         /// <summary>
        /// Konverter zur Gruppierung für den Eintragesreiter
        /// </summary>
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Both casts are tried; an EtbEintrag is handled first, and any other value gives
            // null.
            EtbEintrag etbe = value as EtbEintrag;
            TbbEintrag tbbe = value as TbbEintrag;
            if (etbe != null)
            {
                // ParentEntry 0 marks a top-level entry. For example, entry 5 with status ergaenzt
                // gives "Eintrag 5". A supplement with ParentEntry 5 gives "Eintrag 5" as well.
                // Entry 7 with any other status gives "keine Ergänzung".
                if (etbe.ParentEntry == 0)
                {
                    if (etbe.Status != FsEnums.EtbEntryState.ergaenzt.ToString())
                        return "keine Ergänzung";
                    else
                        return "Eintrag " + etbe.Nummer.ToString();
                }
                else
                    return "Eintrag " + etbe.ParentEntry.ToString();
            }
            else if (tbbe != null)
            {
                // Same rule for TBB entries, comparing Status as text against the TbbEntryState
                // name.
                if (tbbe.ParentEntry == 0)
                {
                    if (tbbe.Status != FsEnums.TbbEntryState.ergaenzt.ToString())
                        return "keine Ergänzung";
                    else
                        return "Eintrag " + tbbe.Nummer.ToString();
                }
                else
                    return "Eintrag " + tbbe.ParentEntry.ToString();
            }
            else return null;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
