/*
 * Drives the domain picker screen. When the page is navigated to, it fetches the available
 * domains, then either shows a version-not-supported popup or fills Domains with menu items.
 * Selecting an enabled item pushes the patient profile page, passing the domain id and name key.
 * Command availability depends on both the base class's CanNavigate and each item's IsEnabled
 * flag.
 */
using AsyncAwaitBestPractices.MVVM;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Shared.Dto;
using SyriRex.Views;

namespace SyriRex.ViewModels
{
    internal class ChooseDomainViewModel : ViewModelBase
    {
        private readonly IDomainChoiceService _domainService;
        /// <summary>
        /// Starts as an empty list in the constructor, so bindings never see null before
        /// OnNavigated replaces it.
        /// </summary>
        private IReadOnlyList<MenuItem> _domains;
        private bool _htnIsNotEnabled;

        public IReadOnlyList<MenuItem> Domains
        {
            get => _domains;
            set => SetProperty(ref _domains, value);
        }
        
        public IAsyncCommand<MenuItem, MenuItem> SelectDomainCommand { get; private set; }

        public bool HtnIsNotEnabled
        {
            get => _htnIsNotEnabled;
            set => SetProperty(ref _htnIsNotEnabled, value);
        }

        public ChooseDomainViewModel(INavigation navigation, IDomainChoiceService domainService) : base(navigation)
        {
            _domainService = domainService;
            Domains = new List<MenuItem>();

            // The command receives the tapped MenuItem for both execution and its can-execute
            // check.
            SelectDomainCommand = new AsyncCommand<MenuItem, MenuItem>(SelectDomain, CanSelectDomain);
        }

        /// <summary>
        /// A null item or a disabled domain cannot be selected. The base CanNavigate check runs
        /// first, so navigation already in progress blocks selection as well.
        /// </summary>
        private bool CanSelectDomain(MenuItem domain)
        {
            if (!CanNavigate(domain))
            {
                return false;
            }

            return domain?.IsEnabled ?? false;
        }

        public override async Task OnNavigated(object parameter)
        {
            var domainChoiceResponse = await _domainService.GetDomains();

            // On an unsupported version, the method returns early. Domains stays empty and
            // HtnIsNotEnabled keeps its previous value.
            if (!domainChoiceResponse.VersionIsSupported)
            {
                await _navigation.PushPopupAsync(new VersionNotSupportedView());
                return;
            }

            // The DTO name fills both Title and DomainNameKey, and the order from the service is
            // kept.
            Domains = domainChoiceResponse.Domains.Select(d =>
                new MenuItem
                {
                    Title = d.Name,
                    DomainId = d.Id,
                    DomainNameKey = d.Name,
                    IsEnabled = d.IsEnabled
                }).ToList();

            // A missing hypertension domain counts as enabled, so the flag is true only
            // when it exists and is disabled.
            HtnIsNotEnabled = !(Domains.FirstOrDefault(d => d.DomainId == Shared.Enum.Domain.Hypertension)?.IsEnabled ?? true);
        }

        /// <summary>
        /// The name key goes to the profile page unchanged, where it can be translated later.
        /// </summary>
        private async Task SelectDomain(MenuItem menuItem)
        {
            var parameter = new PatientProfileViewModelParameter
            {
                Domain = menuItem.DomainId,
                DomainName = menuItem.DomainNameKey
            };

            await _navigation.PushAsync(new PatientProfileView(), parameter);
        }

        /// <summary>
        /// Re-evaluates CanSelectDomain for every bound item whenever the base class calls this
        /// hook.
        /// </summary>
        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SelectDomainCommand.RaiseCanExecuteChanged();
        }
    }
}
