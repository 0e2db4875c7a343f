/*
 * One-way converter that turns a list of either description doses or numeric doses into one line,
 * translating each medicine's name key and unit key.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using SyriRex.IoC;
using SyriRex.Resources;
using SyriRex.Shared.Dto;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// Names each medicine with its dose, from either dose list, joined with " + ".
    /// </summary>
    public class MedicinListToStringConverter : IValueConverter
    {
        private readonly TranslateExtension _translateExtension = new ContainerProvider<TranslateExtension>();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The case is chosen by the list's element type; anything else, null included, gives
            // an empty string.
            switch (value)
            {
                case IEnumerable<MedicinDoseDescriptionDto> descriptions:
                    // The dose description is inserted as written, without any formatting.
                    return string.Join(" + ", descriptions.Select(d => $"{_translateExtension.Translate(d.NameKey)} {d.DoseDescription} {_translateExtension.Translate(d.UnitKey)}"));
                case IEnumerable<MedicinDoseValueDto> doses:
                    // The numeric dose is formatted "0.##", so 10 gives "10" and 12.5 gives
                    // "12.5". Each part then reads name, dose and unit, e.g. "X 12.5 mg" when the
                    // keys translate to "X" and "mg".
                    return string.Join(" + ", doses.Select(d => $"{_translateExtension.Translate(d.NameKey)} {d.Dose:0.##} {_translateExtension.Translate(d.UnitKey)}"));
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
