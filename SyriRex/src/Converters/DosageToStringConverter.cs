/*
 * One-way converter from a DosageModel to text built from two amounts, each followed by a
 * translated unit.
 */
using System;
using System.Globalization;
using SyriRex.IoC;
using SyriRex.Models;
using SyriRex.Resources;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// How much and how often, as "1 tablet 2 times a day", with singular or plural units.
    /// </summary>
    public class DosageToStringConverter : IValueConverter
    {
        /// <summary>
        /// Translations come from the TranslateExtension supplied by the container.
        /// </summary>
        private readonly TranslateExtension _translateExtension = new ContainerProvider<TranslateExtension>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DosageModel dosage))
            {
                // Anything other than a DosageModel, null included, shows as empty text.
                return string.Empty;
            }

            // Each amount is formatted "0.##", which drops zero decimals and keeps at most two: 1
            // gives "1", 1.5 gives "1.5" and 0.333 gives "0.33". The amount is also passed to
            // Translate, which picks the unit's form for that count.
            return $"{dosage.FormFrequency:0.##} {_translateExtension.Translate(dosage.FormUnitKey, dosage.FormFrequency)} "
                + $"{dosage.TimeFrequency:0.##} {_translateExtension.Translate(dosage.TimeUnitKey, dosage.TimeFrequency)}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
