/*
 * Xamarin.Forms page whose constructor loads its XAML-defined layout via InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    public partial class MethodologyView : ContentPage
    {
        public MethodologyView()
        {
            InitializeComponent();
        }
    }
}
