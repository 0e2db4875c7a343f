/*
 * Backs the disclaimer gate shown before the rest of the app. Accepting records disclaimer version
 * 1 in the application properties, logs the action, and makes the domain picker the new navigation
 * root. When navigated to with true, it also checks whether the running app version is still
 * supported. If it is not, it shows a blocking popup.
 */
using AsyncAwaitBestPractices.MVVM;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Services;
using SyriRex.Views;

namespace SyriRex.ViewModels
{
    internal class DisclaimerWallViewModel : ViewModelBase
    {
        private readonly IApplicationProperties _applicationProperties;
        private readonly ILogger _logger;
        private readonly IAppInfoService _appInfoService;
        public IAsyncCommand AcceptCommand { get; private set; }

        public DisclaimerWallViewModel(INavigation navigation, 
            IApplicationProperties applicationProperties,
            ILogger logger,
            IAppInfoService appInfoService) : base(navigation)
        {
            _applicationProperties = applicationProperties;
            _logger = logger;
            _appInfoService = appInfoService;

            AcceptCommand = new AsyncCommand(Accept);
        }

        /// <summary>
        /// Only a boxed true counts as acceptance; null, false or any other object skip the version
        /// check entirely.
        /// </summary>
        public override async Task OnNavigated(object parameter)
        {
            var isAccepted = parameter is true;

            if (isAccepted)
            {
                var isSupported = await _appInfoService.CurrentAppVersionIsSupported();
                if (!isSupported)
                {
                    await _navigation.PushPopupAsync(new VersionNotSupportedView());
                }
            }
        }

        /// <summary>
        /// The accepted version is stored and logged before navigation, so the acceptance is
        /// recorded even though this page is then replaced.
        /// </summary>
        private async Task Accept()
        {
            await _applicationProperties.SetAcceptedDisclaimerVersion(1);
            await _logger.LogUserActivity(nameof(DisclaimerWallViewModel), "Accepted disclaimer");
            // Replacing the root, rather than pushing, leaves no back step to the disclaimer, and
            // no parameter is passed to the domain picker.
            _navigation.ReplaceRoot(new ChooseDomainView(), null);
        }

        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
    }
}
