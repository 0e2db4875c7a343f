/*
 * Turns a patient profile into the hepatitis C results screen. OnNavigated asks the therapy
 * service for therapies and maps each group, regime and step into display models. It ranks them
 * with the injected comparer and publishes them through RegimeGroups. The intermediate patient
 * profile from that same response is kept and handed to the details page by ViewDetailsCommand, so
 * it is null until a profile has been loaded. All three commands share the base class's
 * CanNavigate guard and are refreshed together by InvalidateCommands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Interfaces;
using SyriRex.IoC;
using SyriRex.Models;
using SyriRex.Models.Hcv;
using SyriRex.Resources;
using SyriRex.Services;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Request;
using SyriRex.Views;
using Xamarin.Forms.Internals;

namespace SyriRex.ViewModels
{
    internal class HcvResultsViewModel : ViewModelBase
    {
        private readonly ITherapyService _findTherapyService;
        private readonly ILogger _logger;
        private readonly IComparer<HcvTherapyOverview> _hcvTherapyComparer;

        private string _domainName;
        private IReadOnlyList<object> _regimeGroups;
        /// <summary>
        /// Set by OnNavigated from the latest therapy response and passed unchanged into every
        /// details page parameter.
        /// </summary>
        private List<int> _intermediatePatientProfile;

        public string Title => AppResources.Results + " " + AppResources.HepatitisC;

        public string DomainName
        {
            get => _domainName;
            set
            {
                SetProperty(ref _domainName, value);
                // Title is announced as changed alongside DomainName so bindings to it refresh
                // whenever the domain is set.
                RaisePropertyChanged(nameof(Title));
            }
        }

        public IReadOnlyList<object> RegimeGroups
        {
            get => _regimeGroups;
            set => SetProperty(ref _regimeGroups, value);
        }

        public IAsyncCommand<HcvTherapyOverview> ViewDetailsCommand { get; private set; }
        public IAsyncCommand ChangePatientProfileCommand { get; private set; }
        public IAsyncCommand OpenHcvResultInfoCommand { get; private set; }

        public HcvResultsViewModel(
            INavigation navigation,
            ITherapyService findTherapyService,
            IComparer<HcvTherapyOverview> hcvTherapyComparer,
            ILogger logger)
            : base(navigation)
        {
            _findTherapyService = findTherapyService;
            ViewDetailsCommand = new AsyncCommand<HcvTherapyOverview>(ViewDetails, CanNavigate);
            ChangePatientProfileCommand = new AsyncCommand(ChangePatientProfile, CanNavigate);
            OpenHcvResultInfoCommand = new AsyncCommand(OpenHcvResultInfo, CanNavigate);
            _hcvTherapyComparer = hcvTherapyComparer;
            _logger = logger;
        }

        public override async Task OnNavigated(object parameter)
        {
            // Any parameter that is not a PatientProfile leaves the current results as they are.
            if (parameter is PatientProfile patientProfile)
            {
                var findTherapyResponse = await _findTherapyService.GetHcvTherapies(patientProfile);
                _intermediatePatientProfile = findTherapyResponse.IntermediatePatientProfile;
                // Steps within a regime are sorted best first by the comparer. A regime is flagged
                // as not last unless it equals its group's final regime.
                var regimeGroups = findTherapyResponse.RegimeGroups
                    .Select(
                        g => new HcvRegimeGroup
                        {
                            Name = g.NameKey,
                            Regimes = g.Regimes
                                .Select(
                                    r => new HcvRegime
                                    {
                                        Id = r.Id,
                                        Name = r.Name,
                                        Therapies = r.RegimeSteps
                                            .Select(s => new HcvTherapyOverview(s, r.Id))
                                            .OrderByDescending(t => t, _hcvTherapyComparer)
                                            .ToList(),
                                        IsNotLastItem = r != g.Regimes.Last()
                                    })
                                .ToList()
                        })
                    .ToList();

                // Reorder only assigns SortOrder; the list keeps the order the service returned.
                Reorder(regimeGroups);
                // Marks the lowest-ranked therapy of each regime as last; Last() needs every
                // regime to hold at least one step.
                regimeGroups.SelectMany(g => g.Regimes).ForEach(r => r.Therapies.Last().IsNotLastItem = false);

                // Copied into a List<object> to fit the untyped property, whose setter raises the
                // change notification.
                RegimeGroups = new List<object>(regimeGroups);
            }
        }

        /// <summary>
        /// Ranks groups by BestTherapy, descending with the same comparer, and writes each rank
        /// into SortOrder without moving any group. For groups A, B, C whose best therapies rank B,
        /// C, A, B gets 0, C gets 1 and A gets 2, while the list stays A, B, C.
        /// </summary>
        private void Reorder(List<HcvRegimeGroup> groups)
        {
            if (groups == null)
            {
                return;
            }

            var sorted = groups.OrderByDescending(r => r.BestTherapy, _hcvTherapyComparer).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                // FirstOrDefault finds the same instance already held in sorted[i], so the rank is
                // written onto the group in the original list.
                groups.FirstOrDefault(r => r == sorted[i]).SortOrder = i;
            }
        }

        private async Task ChangePatientProfile()
            => await _navigation.PopAsync();

        private async Task ViewDetails(HcvTherapyOverview therapy)
        {
            HcvDetailsView view = new HcvDetailsView();
            HcvDetailsViewModelParameter parameter = new HcvDetailsViewModelParameter() { Therapy = therapy, IntermediatePatientProfile = _intermediatePatientProfile };
            await _navigation.PushAsync(view, parameter);
        }

        async Task OpenHcvResultInfo()
        {
            HcvResultInfoView hcvResultInfoView = new HcvResultInfoView();
            // The popup's view model is resolved from the container, which supplies its redirect
            // command.
            hcvResultInfoView.BindingContext = AppContainer.Resolve<PopupWithRedirectViewModel>();
            await _navigation.PushPopupAsync(hcvResultInfoView);
            // The tap is logged only after the popup push has completed.
            await _logger.LogUserActivity(nameof(HcvResultsViewModel), "Tapped info");
        }

        protected override void InvalidateCommands(object sender, PropertyChangedEventArgs e)
        {
            ViewDetailsCommand?.RaiseCanExecuteChanged();
            ChangePatientProfileCommand?.RaiseCanExecuteChanged();
            OpenHcvResultInfoCommand?.RaiseCanExecuteChanged();
        }
    }
}
