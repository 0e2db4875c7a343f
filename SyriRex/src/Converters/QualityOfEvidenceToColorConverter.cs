/*
 * Turns a bound QualityOfEvidence into a display colour, one way only.
 */
using System;
using System.Globalization;
using SyriRex.Shared.Enum;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// Green for high, orange for medium and red for low evidence.
    /// </summary>
    public class QualityOfEvidenceToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case QualityOfEvidence.High:
                    return Color.FromHex("#4CAF50");
                case QualityOfEvidence.Medium:
                    return Color.FromHex("#FF9800");
                // Every value that is neither High nor Medium lands here, so Low, null and any
                // value that is not a QualityOfEvidence all show as red.
                default:
                    return Color.FromHex("#F44336");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting a colour back to a grade is not supported, so a two-way binding that
            // writes back throws.
            throw new NotSupportedException();
        }
    }
}
