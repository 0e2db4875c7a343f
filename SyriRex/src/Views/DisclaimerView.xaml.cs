/*
 * Code-behind for a Xamarin.Forms page whose content comes entirely from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisclaimerView : ContentPage
    {
        public DisclaimerView()
        {
            // Builds the page's controls from the compiled XAML.
            InitializeComponent();
        }
    }
}
