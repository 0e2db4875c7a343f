/*
 * Builds the page from its XAML at runtime, then looks up the named TherapyListViewRoot element
 * and stores it in its field.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    public partial class HcvResultsView : ContentPage
    {
        private void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::SyriRex.Views.HcvResultsView));
            // Must run after LoadFromXaml, which fills the name scope that this lookup searches.
            this.TherapyListViewRoot = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentPage>(this, "TherapyListViewRoot");
        }
    }
}
