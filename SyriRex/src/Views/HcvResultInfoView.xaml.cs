/*
 * Popup view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HcvResultInfoView : PopupBaseView
    {
        public HcvResultInfoView()
        {
            // Builds the XAML-declared controls; without it the popup is empty.
            InitializeComponent();
        }
    }
}
