using SyriRex.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    public partial class HtnResultsView : ContentPage
    {
        public HtnResultsView()
        {
            InitializeComponent();
            BindingContext = new HtnResultsViewModel();
        }

        /// <summary>
        /// Runs on every display, so UI strings follow a language change made elsewhere and the
        /// view model refreshes its results each time.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            ConfigExpander.RetranslateUiStrings();

            // Skips the refresh when the binding context has been replaced by something else.
            if (BindingContext is HtnResultsViewModel)
            {
                ((HtnResultsViewModel)BindingContext).OnAppearing();
            }
        }
    }
}
