/*
 * Turns a bound value into translated text by handing its string form to a container-provided
 * TranslateExtension; the conversion only runs one way.
 */
using System;
using System.Globalization;
using SyriRex.IoC;
using SyriRex.Resources;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// Translates a resource key; an enum value is translated by its name.
    /// </summary>
    public class TranslateConverter : IValueConverter
    {
        /// <summary>
        /// Created once per converter instance and reused for every conversion.
        /// </summary>
        private readonly TranslateExtension _translateExtension = new ContainerProvider<TranslateExtension>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ToString turns an enum value into its member name, which then serves as the resource
            // key.
            return _translateExtension.Translate(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
