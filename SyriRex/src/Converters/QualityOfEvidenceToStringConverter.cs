/*
 * Gives the translated label of a bound grade through a TranslateExtension taken from the
 * container.
 */
using System;
using System.Globalization;
using SyriRex.IoC;
using SyriRex.Resources;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// The translated name of a grade, key QualityOfEvidenceHigh and so on.
    /// </summary>
    public class QualityOfEvidenceToStringConverter : IValueConverter
    {
        /// <summary>
        /// Assigning a ContainerProvider to a TranslateExtension field relies on an implicit
        /// conversion, and it runs once per converter instance.
        /// </summary>
        private readonly TranslateExtension _translateExtension = new ContainerProvider<TranslateExtension>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value is interpolated here, not only grades, so null asks for the bare key
            // QualityOfEvidence.
            return _translateExtension.Translate($"QualityOfEvidence{value}");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
