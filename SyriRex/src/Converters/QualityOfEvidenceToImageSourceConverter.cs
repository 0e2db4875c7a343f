/*
 * Resolves a bound QualityOfEvidence to its embedded picture by building a file name from the enum
 * member's name.
 */
using System;
using System.Globalization;
using SyriRex.Extensions;
using SyriRex.Shared.Enum;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// The embedded image of a grade, QualityOfEvidenceHigh.png and so on.
    /// </summary>
    public class QualityOfEvidenceToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With High, the name becomes QualityOfEvidenceHigh.png, resolved under
            // SyriRex.Images. Anything that is not a QualityOfEvidence, including null, yields no
            // image.
            return value is QualityOfEvidence quality ? ImageResourceExtension.FromFileName($"QualityOfEvidence{quality}.png") : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
