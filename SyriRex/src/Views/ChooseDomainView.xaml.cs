/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML.
 */
using Xamarin.Forms;

namespace SyriRex.Views
{
    public partial class ChooseDomainView : ContentPage
    {
        public ChooseDomainView()
        {
            // Loads the page's controls from its XAML markup.
            InitializeComponent();
        }
    }
}
