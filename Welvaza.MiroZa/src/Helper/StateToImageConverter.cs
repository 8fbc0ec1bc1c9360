/*
 * Maps the string form of an entry type or order state to a pack URI of its icon inside the
 * Welvaza.MiroZa assembly.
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
    ///<summary>
    /// Konverter der aus dem Status (Value) einen Pfad zu einem Bild zurückgibt (string), das den
    /// Status der übergebenen Markierung darstellt. Gibt wenn der Status nicht bekannt ist einen Leeren
    /// String zurück.
    ///</summary>
    class StateToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Stays empty when no known name matches.
            String pfad = String.Empty;
            // The value is compared through ToString, so it must not be null. Each check runs
            // without else, so if a string matched two names, the last matching check would win.
            // ETB and TBB values with the same name get the same icon.
            if (value.ToString() == FsEnums.EtbTyp.Automatisch.ToString() ||
                value.ToString() == FsEnums.TbbTyp.Automatisch.ToString())
                pfad = "/Welvaza.MiroZa;component/Resources/entry_auto.png";
            if (value.ToString() == FsEnums.EtbTyp.Ergaenzung.ToString() ||
                value.ToString() == FsEnums.TbbTyp.Ergaenzung.ToString())
                pfad = "/Welvaza.MiroZa;component/Resources/entry_erg.png";
            if (value.ToString() == FsEnums.EtbTyp.Manuell.ToString() ||
                value.ToString() == FsEnums.TbbTyp.Manuell.ToString())
                pfad = "/Welvaza.MiroZa;component/Resources/entry_man.png";

            // Order states, compared by their enum names; for example, in_Arbeit maps to
            // state_inarb.png.
            if (value.ToString() == FsEnums.AuftragState.Erledigt.ToString())
                pfad = "/Welvaza.MiroZa;component/Resources/state_erl.png";
            if (value.ToString() == FsEnums.AuftragState.Erstellt.ToString())
                pfad = "/Welvaza.MiroZa;component/Resources/state_erstellt.png";
            if (value.ToString() == FsEnums.AuftragState.in_Arbeit.ToString())
                pfad = "/Welvaza.MiroZa;component/Resources/state_inarb.png";
            if (value.ToString() == FsEnums.AuftragState.Uebermittelt.ToString())
                pfad = "/Welvaza.MiroZa;component/Resources/state_ueberm.png";

            return pfad;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
