/*
 * One-way converter that joins dosages by handing each dosage's MedicinDoses to
 * MedicinListToStringConverter.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using SyriRex.IoC;
using SyriRex.Models;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// The medicines of several dosages, joined with " + ".
    /// </summary>
    public class DosagesToStringConverter : IValueConverter
    {
        private readonly MedicinListToStringConverter _medicinListToStringConverter = new ContainerProvider<MedicinListToStringConverter>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // For example, two dosages whose dose lists convert to "A 5 mg" and "B 10 mg" give "A
            // 5 mg + B 10 mg". An empty sequence gives "", and so does a value that is not a
            // sequence of DosageModel. Each inner result is itself joined with " + ", so a dosage
            // with two medicines adds two parts.
            return value is IEnumerable<DosageModel> dosages
                ? string.Join(" + ", dosages.Select(d => _medicinListToStringConverter.Convert(d.MedicinDoses, targetType, parameter, culture)))
                : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
