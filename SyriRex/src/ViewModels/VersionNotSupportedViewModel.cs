/*
 * Offers a popup command that opens the app store page for the running platform: Android, iOS and
 * UWP each map to their own link constant. The command is blocked while navigation runs.
 */
using AsyncAwaitBestPractices.MVVM;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using Xamarin.Essentials;

namespace SyriRex.ViewModels
{
    public class VersionNotSupportedViewModel : PopupViewModel
    {
        public IAsyncCommand OpenStorePageCommand { get; private set; }

        public VersionNotSupportedViewModel(INavigation navigation) : base(navigation)
        {
            OpenStorePageCommand = new AsyncCommand(OpenStorePage, CanNavigate);
        }

        private async Task OpenStorePage()
        {
            var storeLink = string.Empty;

            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                storeLink = AppConstants.PlayStoreLink;
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                storeLink = AppConstants.AppStoreLink;
            }
            else if (DeviceInfo.Platform == DevicePlatform.UWP)
            {
                storeLink = AppConstants.MicrosoftStoreLink;
            }

            await Launcher.OpenAsync(storeLink);
        }

        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Replaces PopupViewModel's override, so only this command is refreshed on navigation
            // changes.
            OpenStorePageCommand?.RaiseCanExecuteChanged();
        }
    }
}
