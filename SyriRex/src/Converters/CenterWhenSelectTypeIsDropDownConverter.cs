/*
 * Maps a select type to a text alignment, for one-way bindings only.
 */
using System;
using System.Globalization;
using SyriRex.Shared.Enum;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// Centres the options of a single choice.
    /// </summary>
    public class CenterWhenSelectTypeIsDropDownConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only SelectType.Single is centred; every other value, null included, gives Start, so
            // multiple-choice options stay aligned at the start.
            return value is SelectType.Single ? TextAlignment.Center : TextAlignment.Start;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
