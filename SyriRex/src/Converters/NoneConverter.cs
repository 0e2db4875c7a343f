/*
 * Multi-value converter for one-way bindings that combine several flags.
 */
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// True when none of the values is true.
    /// </summary>
    public class NoneConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true counts, so null and non-bool values count as false, and an empty
            // array gives true.
            return !values.Any(v => v is true);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
