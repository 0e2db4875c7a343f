/*
 * Negating converter that works in both directions.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// Negates a bool.
    /// </summary>
    public class NotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-bool values count as false, so they become true.
            return !(value is true);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The same negation is applied on the way back, so a two-way binding writes the
            // inverted value to its source.
            return !(value is true);
        }
    }
}
