/*
 * One-way converter from a profile option to its text colour, using two colour resources of the
 * application.
 */
using System;
using System.Globalization;
using SyriRex.Models;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// Greys out an option that cannot be chosen.
    /// </summary>
    public class ProfileOptionToTextColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only an option with IsEnabled true gets StandardTextColor; null, other values and
            // disabled options get UnselectedTextColor. Both keys are read on each conversion, so
            // both must exist.
            return (value as ProfileOptionItemModel)?.IsEnabled == true
                ? (Color)Application.Current.Resources["StandardTextColor"]
                : (Color)Application.Current.Resources["UnselectedTextColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
