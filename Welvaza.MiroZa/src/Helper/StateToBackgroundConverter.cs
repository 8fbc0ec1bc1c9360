/*
 * Maps an order status string to a background brush for data binding. Each of the four known order
 * states gets a gradient from its own color to transparent, and any other value gets solid black.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Welvaza.MiroZa;
using Welvaza.MiroZa.Database;
using Welvaza.MiroZa.Helper;

namespace Welvaza.MiroZa.Helper
{
    class StateToBackGroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // The direct cast throws if the bound value is not a string; null passes and ends in
            // the fallback.
            String status = (String)value;

            // Status text is matched against the enum member names via ToString, so renaming an
            // enum member changes which strings match. An angle of 90 degrees runs the gradient
            // from the color at the top to transparent at the bottom.
            if (status == FsEnums.AuftragState.Erstellt.ToString())
                return new LinearGradientBrush(System.Windows.Media.Colors.Red, System.Windows.Media.Colors.Transparent, 90d);
            if (status == FsEnums.AuftragState.Uebermittelt.ToString())
                return new LinearGradientBrush(System.Windows.Media.Colors.Orange, System.Windows.Media.Colors.Transparent, 90d);
            if (status == FsEnums.AuftragState.in_Arbeit.ToString())
                return new LinearGradientBrush(System.Windows.Media.Colors.Yellow, System.Windows.Media.Colors.Transparent, 90d);
            if (status == FsEnums.AuftragState.Erledigt.ToString())
                return new LinearGradientBrush(System.Windows.Media.Colors.Green, System.Windows.Media.Colors.Transparent, 90d);

            // Like the other branches, the fallback is a Brush.
            return System.Windows.Media.Brushes.Black;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Conversion works in one direction only, so a binding that writes values back through
            // this converter throws.
            throw new NotImplementedException();
        }
    }
}
