/*
 * Code-behind for a Xamarin.Forms page whose layout is compiled from XAML.
 */
using Xamarin.Forms;


using Autofac;

using Xamarin.Forms.Xaml;
namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppInfoView : Xamarin.Forms.ContentPage
    {
        public AppInfoView()
        {
            // Builds the controls declared in XAML; they cannot be used before this runs.
            InitializeComponent();
        }
    }
}
