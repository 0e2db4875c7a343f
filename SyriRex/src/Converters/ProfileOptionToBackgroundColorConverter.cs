/*
 * One-way converter from a profile option to its background colour.
 */
using System;
using System.Globalization;
using SyriRex.Models;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// Marks a selected option.
    /// </summary>
    public class ProfileOptionToBackgroundColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, a value that is not an option, or an unselected option gives Transparent. A
            // selected option gives the SelectedColor resource, which is looked up on each
            // conversion, so that key must exist in the application resources.
            return (value as ProfileOptionItemModel)?.Selected == true
                ? (Color)Application.Current.Resources["SelectedColor"]
                : Color.Transparent;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
