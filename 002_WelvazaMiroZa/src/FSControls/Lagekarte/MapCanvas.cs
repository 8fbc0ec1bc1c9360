using System.Windows;
using System.Windows.Controls;

namespace Welvaza.MiroZa.FSControls.Lagekarte
{
    /// <summary>
    /// Kartenfläche der Lagekarte; ihre Kinder werden über die angehängten Eigenschaften
    /// Latitude und Longitude auf der Karte platziert.
    /// </summary>
    public class MapCanvas : Canvas
    {
        #region angehängte Eigenschaften

        public static readonly DependencyProperty LatitudeProperty =
            DependencyProperty.RegisterAttached("Latitude", typeof(double), typeof(MapCanvas), new PropertyMetadata(double.PositiveInfinity));

        public static readonly DependencyProperty LongitudeProperty =
            DependencyProperty.RegisterAttached("Longitude", typeof(double), typeof(MapCanvas), new PropertyMetadata(double.PositiveInfinity));

        public static double GetLatitude(DependencyObject obj)
        {
            return (double)obj.GetValue(LatitudeProperty);
        }

        public static void SetLatitude(DependencyObject obj, double value)
        {
            obj.SetValue(LatitudeProperty, value);
        }

        public static double GetLongitude(DependencyObject obj)
        {
            return (double)obj.GetValue(LongitudeProperty);
        }

        public static void SetLongitude(DependencyObject obj, double value)
        {
            obj.SetValue(LongitudeProperty, value);
        }

        #endregion
    }
}
