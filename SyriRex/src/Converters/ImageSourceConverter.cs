/*
 * One-way converter from a file name to an image source, through
 * ImageResourceExtension.FromFileName.
 */
using System;
using System.Globalization;
using SyriRex.Extensions;
using Xamarin.Forms;

namespace SyriRex.Converters
{
    /// <summary>
    /// The embedded image of a file name.
    /// </summary>
    public class ImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a string reaches FromFileName as null.
            return ImageResourceExtension.FromFileName(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
