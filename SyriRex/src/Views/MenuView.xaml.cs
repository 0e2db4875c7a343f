/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using SyriRex.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuView : ContentPage
    {
        public MenuView()
        {
            // Builds the XAML layout, so named elements are unset before this call.
            InitializeComponent();
        }
    }
}
