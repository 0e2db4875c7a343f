/*
 * Shows the app version and the database domain versions: when navigated to, it reads the app
 * version through DependencyService and fetches the database update versions from the app info
 * service, setting both bound properties.
 */
using System.Linq;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Shared.Response;
using Xamarin.Forms;
using INavigation = SyriRex.Interfaces.INavigation;

namespace SyriRex.ViewModels
{
    internal class AppInfoViewModel : ViewModelBase
    {
        private readonly IAppInfoService _appInfoService;
        private string _version;
        private System.Collections.Generic.IReadOnlyList<DatabaseDomainVersion> _databaseVersions;

        public string Version
        {
            get => _version;
            set => SetProperty(ref _version, value);
        }

        public System.Collections.Generic.IReadOnlyList<DatabaseDomainVersion> DatabaseVersions
        {
            get => _databaseVersions;
            set => SetProperty(ref _databaseVersions, value);
        }

        public AppInfoViewModel(IAppInfoService appInfoService, INavigation navigation) : base(navigation)
        {
            _appInfoService = appInfoService;
        }

        public override async Task OnNavigated(object parameter = null)
        {
            // The version comes from the platform implementation registered with
            // DependencyService, not from an injected service.
            Version = DependencyService.Get<IVersionHelper>().GetAppVersion();
            // The response's domain versions are copied into a list before being assigned.
            DatabaseVersions = (await _appInfoService.GetDatabaseUpdateVersions())
                .DatabaseDomainVersions.ToList();
        }

        /// <summary>
        /// The view model has no commands, so property changes need no re-evaluation.
        /// </summary>
        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {   
        }

    }
}
