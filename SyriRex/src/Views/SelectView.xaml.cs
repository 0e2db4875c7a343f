/*
 * Popup page whose content comes wholly from its build-compiled XAML.
 */
namespace SyriRex.Views
{
    using Rg.Plugins.Popup.Pages;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectView : PopupPage
    {
        public SelectView()
        {
            // Named XAML elements stay null until this runs.
            this.InitializeComponent();
        }
    }
}
