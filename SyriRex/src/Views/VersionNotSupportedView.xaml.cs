/*
 * Popup page built from its XAML layout that ends the whole app process when the back button is
 * pressed.
 */
using System.Diagnostics;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace SyriRex.Views
{
    public partial class VersionNotSupportedView : PopupBaseView
    {
        public VersionNotSupportedView()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Killing the process means back never simply dismisses this popup.
            Process.GetCurrentProcess().Kill();
            return true;
        }
    }
}
