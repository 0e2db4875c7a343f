using System;
using System.Globalization;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// True when the value differs from the enum value given as parameter.
    /// </summary>
    public class EnumInequalityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !Equals(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
