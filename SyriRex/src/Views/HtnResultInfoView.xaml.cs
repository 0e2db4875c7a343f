/*
 * Popup view deriving from PopupBaseView; its constructor only loads the compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HtnResultInfoView : PopupBaseView
    {
        public HtnResultInfoView()
        {
            InitializeComponent();
        }
    }
}
