/*
 * Loads the page's layout from XAML, picks out its named Root and StackLayout elements, and builds
 * a template that shows each bound item as an ExternalLink styled from page or app resources.
 */
using SyriRex.Controls;
using Xamarin.Forms;

namespace SyriRex.Views
{
    public partial class HtnDetailsView : ContentPage
    {
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Style", "IDE0051:Remove unused private members", Justification="Generated Code.")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::SyriRex.Views.HtnDetailsView));
            // These lookups must come after LoadFromXaml, since the named elements exist only once
            // the XAML is loaded.
            Root = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentPage>(this, "Root");
            StackLayout = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "StackLayout");
        }

        private DataTemplate CreateExternalLinkTemplate()
        {
            // The factory runs once per templated item, so each item gets its own link and its own
            // resource lookups.
            return new DataTemplate(() =>
            {
                var link = new ExternalLink
                {
                    FontFamily = (string)FindResource("SourceSansProRegularFont"),
                    FontSize = (double)FindResource("SmallTextSize")
                };
                // Both paths resolve against the item's binding context, which should expose Text
                // and Url.
                link.SetBinding(ExternalLink.TextProperty, "Text");
                link.SetBinding(ExternalLink.UrlProperty, "Url");
                return link;
            });
        }

        private object FindResource(string key)
        {
            // Page resources override application-wide ones; a key missing from both makes the
            // indexer below throw.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
