/*
 * One-way converter that tests a value for at least one item.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// True for a list with items.
    /// </summary>
    public class IsNotEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any stops at the first item, so long sequences are not walked in full. Null or a
            // non-enumerable value gives false, and a non-empty string counts as a sequence of
            // characters and gives true.
            return value is IEnumerable items && items.Cast<object>().Any();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
