using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Extensions
{
    /// <summary>
    /// Loads an image embedded in this assembly by file name, as in {ext:ImageResource Source=Info.png}.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            return FromFileName(Source);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }

        /// <summary>
        /// Null for no file name.
        /// </summary>
        public static ImageSource FromFileName(string fileName)
        {
            return fileName == null
                ? null
                : ImageSource.FromResource("SyriRex.Images." + fileName, typeof(ImageResourceExtension).Assembly);
        }
    }
}
