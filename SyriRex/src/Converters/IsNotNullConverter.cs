/*
 * One-way converter that turns the presence of a value into a bool.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// True for any value but null.
    /// </summary>
    public class IsNotNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any non-null value, including false or an empty string, gives true.
            return value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
