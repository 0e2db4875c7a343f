/*
 * Holds the flyout menu's open state for binding and logs a user-activity entry each time it is
 * set to open. It also exposes a command that closes the flyout. The private navigation helper
 * pushes a page, then closes the flyout, then optionally logs the visit.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SyriRex.Interfaces;
using SyriRex.Services;
using Xamarin.Forms;
using INavigation = SyriRex.Interfaces.INavigation;

namespace SyriRex.ViewModels
{
    class MainViewModel : ViewModelBase
    {
        readonly ILogger _logger;
        readonly IAppInfoService _appInfoService;
        bool _flyoutIsPresented;

        public bool FlyoutIsPresented
        {
            get => _flyoutIsPresented;
            set
            {
                // Only a true value is logged, so closing the flyout by command or after
                // navigation records nothing.
                SetProperty(ref _flyoutIsPresented, value);

                if (value)
                    _logger.LogUserActivity(nameof(MainViewModel), "Opened flyout menu");
            }
        }

        public ICommand CloseFlyoutCommand { get; set; }

        public MainViewModel(INavigation navigation, ILogger logger, IAppInfoService appInfoService) : base(navigation)
        {
            // The command goes through the property setter, so closing raises a change
            // notification but writes no log entry.
            CloseFlyoutCommand = new Command(() => FlyoutIsPresented = false);

            _logger = logger;
            _appInfoService = appInfoService;
        }

        public override async Task OnNavigated(object parameter)
        {
            await base.OnNavigated(parameter);
        }

        async Task NavigateFromFlyout(Page page, bool log)
        {
            // The push is awaited before the flyout closes, and log decides whether the visit is
            // recorded.
            await _navigation.PushAsync(page);

            FlyoutIsPresented = false;

            if (log)
                await _logger.LogUserActivity(nameof(MainViewModel), $"Navigating to {page.GetType()?.Name}");
        }

        protected override void InvalidateCommands(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
