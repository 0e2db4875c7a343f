/*
 * Backs the flyout menu. Each entry is bound to an asynchronous command that either pushes a new
 * information page or opens the current platform's store page for a review. Page commands are
 * gated by the base class's CanNavigate. After any property change, InvalidateCommands re-raises
 * CanExecuteChanged on each command, so the entries are re-evaluated together. Some destinations
 * log the visit, and a review tap is always logged.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Services;
using SyriRex.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using SyriRex.Interfaces;
using INavigation = SyriRex.Interfaces.INavigation;

namespace SyriRex.ViewModels
{
    class MenuViewModel : ViewModelBase
    {
        readonly ILogger _logger;
        readonly IAppInfoService _appInfoService;

        public IAsyncCommand AppVersionTappedCommand { get; set; }
        public IAsyncCommand DisclaimerTappedCommand { get; set; }
        public IAsyncCommand MethodologyTappedCommand { get; set; }
        public IAsyncCommand ReferencesTappedCommand { get; set; }
        public IAsyncCommand OrganisationTappedCommand { get; set; }
        public IAsyncCommand WriteReviewTappedCommand { get; set; }
        public IAsyncCommand ContactTappedCommand { get; set; }
        public ICommand CloseFlyoutCommand { get; set; }

        public MenuViewModel(INavigation navigation, ILogger logger, IAppInfoService appInfoService) : base(navigation)
        {
            // Every tap builds a fresh view instance. The boolean chooses whether the visit is
            // logged; it is false for the app-version and references pages.
            AppVersionTappedCommand = new AsyncCommand(async () => await NavigateFromFlyout(new AppInfoView(), false), CanNavigate);
            DisclaimerTappedCommand = new AsyncCommand(async () => await NavigateFromFlyout(new DisclaimerView(), true), CanNavigate);
            MethodologyTappedCommand = new AsyncCommand(async () => await NavigateFromFlyout(new MethodologyView(), true), CanNavigate);
            ReferencesTappedCommand = new AsyncCommand(async () => await NavigateFromFlyout(new ReferencesView(), false), CanNavigate);
            OrganisationTappedCommand = new AsyncCommand(async () => await NavigateFromFlyout(new OrganisationView(), true), CanNavigate);
            ContactTappedCommand = new AsyncCommand(async () => await NavigateFromFlyout(new ContactView(), true), CanNavigate);
            // Unlike the other commands, this one is given no CanNavigate condition, so its
            // availability does not follow that check.
            WriteReviewTappedCommand = new AsyncCommand(WriteReviewTapped);

            _logger = logger;
            _appInfoService = appInfoService;
        }

        public override async Task OnNavigated(object parameter)
        {
            await base.OnNavigated(parameter);
        }

        async Task NavigateFromFlyout(Page page, bool log)
        {
            // This version leaves the flyout state untouched, and logging waits until the push has
            // completed.
            await _navigation.PushAsync(page);

            if (log)
                await _logger.LogUserActivity(nameof(MenuViewModel), $"Navigating to {page.GetType()?.Name}");
        }

        async Task WriteReviewTapped()
        {
            // On any platform other than Android, iOS or UWP, link stays unset and nothing is
            // launched, but the tap is still logged below.
            var link = string.Empty;

            if (DeviceInfo.Platform == DevicePlatform.Android)
                link = AppConstants.PlayStoreLink;
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
                link = AppConstants.AppStoreLink;
            else if (DeviceInfo.Platform == DevicePlatform.UWP)
                link = AppConstants.MicrosoftStoreReviewLink;

            if (!string.IsNullOrWhiteSpace(link))
                await Launcher.OpenAsync(link);

            await _logger.LogUserActivity(nameof(MenuViewModel), "Write review tapped");
        }

        /// <summary>
        /// Re-evaluates whether each command can run after any property change.
        /// </summary>
        protected override void InvalidateCommands(object sender, PropertyChangedEventArgs e)
        {
            // The ?. operator keeps this from failing if it runs while a command property is still
            // null.
            AppVersionTappedCommand?.RaiseCanExecuteChanged();
            DisclaimerTappedCommand?.RaiseCanExecuteChanged();
            MethodologyTappedCommand?.RaiseCanExecuteChanged();
            ReferencesTappedCommand?.RaiseCanExecuteChanged();
            OrganisationTappedCommand?.RaiseCanExecuteChanged();
            ContactTappedCommand?.RaiseCanExecuteChanged();
            WriteReviewTappedCommand?.RaiseCanExecuteChanged();
        }
    }
}
