/*
 * Code-behind for a XAML page: when the hbvWarning or acuteInfectionInformation element changes
 * size while visible, the scroll view animates to show its bottom edge, except on iOS.
 */
using System;
using SyriRex.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PatientProfileView : ContentPage
    {


        public PatientProfileView()
        {
            InitializeComponent();
        }


        private void HbvWarning_SizeChanged(object sender, EventArgs e)
        {
            // On iOS the handler does nothing, so the page keeps its scroll position there.
            if (Device.RuntimePlatform == Device.iOS)
            {
                return;
            }

            if (hbvWarning.IsVisible)
            {
                // The scroll is not awaited, so the handler returns before the animation ends.
                scrollView.ScrollToAsync(hbvWarning, ScrollToPosition.End, true);
            }
        }

        private void AcuteInfectionInfo_SizeChanged(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                return;
            }

            if (acuteInfectionInformation.IsVisible)
            {
                scrollView.ScrollToAsync(acuteInfectionInformation, ScrollToPosition.End, true);
            }
        }
    }


}
