/*
 * One-way converter from a bool to one of two colours that are set as properties.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// TrueColor for true, FalseColor otherwise.
    /// </summary>
    public class BoolToColorConverter : IValueConverter
    {
        public Color TrueColor { get; set; }

        public Color FalseColor { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The pattern matches only a boxed true, so null, false or any non-bool value gets
            // FalseColor.
            return value is true ? TrueColor : FalseColor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, because writing back throws.
            throw new NotSupportedException();
        }
    }
}
