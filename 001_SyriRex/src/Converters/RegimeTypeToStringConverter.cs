using System;
using System.Globalization;
using SyriRex.IoC;
using SyriRex.Resources;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// The translated name of a regimen type.
    /// </summary>
    public class RegimeTypeToStringConverter : IValueConverter
    {
        private readonly TranslateExtension _translateExtension = new ContainerProvider<TranslateExtension>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return _translateExtension.Translate(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
