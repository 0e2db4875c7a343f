using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Extensions
{
    /// <summary>
    /// A string written as an element, as the items of a BulletList: &lt;ext:String Value="..." /&gt;.
    /// </summary>
    [ContentProperty(nameof(Value))]
    public class StringExtension : IMarkupExtension<string>
    {
        public string Value { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            return Value;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
