/*
 * One-way converter used both by bindings and by HtnStepInfoRow.
 */
using System;
using System.Globalization;
using SyriRex.Shared.Dto;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// The average of an interval in percent, as "95%"; "-" without one.
    /// </summary>
    public class ConfidenceIntervalToAveragePercentageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The "0" format rounds Average to a whole number, so 94.6 becomes "95%"; null or any
            // other type gives "-".
            return value is ConfidenceInterval interval ? $"{interval.Average:0}%" : "-";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
