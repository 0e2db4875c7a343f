using System;
using System.Globalization;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// Shows an unanswered bool? as false; a change stores the bool.
    /// </summary>
    public class NullableBooleanToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value as bool?;
        }
    }
}
