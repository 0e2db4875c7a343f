/*
 * Receives a PatientProfile on navigation, asks ITherapyService for hypertension regimens,
 * flattens their groups into HtnRegime models and ranks them. The ranking depends on an
 * HtnRegimeStepComparer whose settings mirror the three-month, six-month and blood-pressure
 * choices. Changing any of these rewrites the settings and reranks in place by setting SortOrder
 * on each regimen, while the Regimes list itself keeps its arrival order. The commands push the
 * details page with the kept intermediate profile, pop this page, or open an info popup, and each
 * is gated by CanNavigate.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Comparers;
using SyriRex.Enums;
using SyriRex.Interfaces;
using SyriRex.IoC;
using SyriRex.Models;
using SyriRex.Models.Htn;
using SyriRex.Resources;
using SyriRex.Services;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Request;
using SyriRex.Views;

namespace SyriRex.ViewModels
{
    /// <summary>
    /// Loads the hypertension regimens for a patient profile and orders them, best first, by the
    /// checked follow-up months and blood-pressure measure; opens their details or the info.
    /// </summary>
    internal class HtnResultsViewModel : ViewModelBase
    {
        private readonly ITherapyService _therapyService;
        private readonly ILogger _logger;
        private readonly HtnRegimeStepComparer _stepComparer;
        private readonly IComparer<HtnRegime> _regimeComparer;

        private IReadOnlyList<HtnRegime> _regimes;
        /// <summary>
        /// Both month filters start checked, and Reorder copies these starting values into the
        /// comparer.
        /// </summary>
        private bool _threeMonthChecked = true;
        private bool _sixMonthChecked = true;
        private BloodPressureControlType _checkedBloodPressureControlType;
        /// <summary>
        /// Kept from the last response and handed to the details page.
        /// </summary>
        private List<int> _intermediatePatientProfile;

        public string Title => AppResources.Results + " " + AppResources.Hypertension;

        public IReadOnlyList<HtnRegime> Regimes
        {
            get => _regimes;
            set => SetProperty(ref _regimes, value);
        }

        public bool ThreeMonthChecked
        {
            get => _threeMonthChecked;
            set
            {
                SetProperty(ref _threeMonthChecked, value);
                // Reorder runs even when SetProperty saw no change; the ranking then simply comes
                // out the same.
                Reorder();
            }
        }

        public bool SixMonthChecked
        {
            get => _sixMonthChecked;
            set
            {
                SetProperty(ref _sixMonthChecked, value);
                Reorder();
            }
        }

        public BloodPressureControlType CheckedBloodPressureControlType
        {
            get => _checkedBloodPressureControlType;
            set
            {
                SetProperty(ref _checkedBloodPressureControlType, value);
                Reorder();
            }
        }

        public IAsyncCommand<HtnRegime> ViewRegimeDetailsCommand { get; private set; }
        public IAsyncCommand<HtnResultStepModel> ViewRegimeStepDetailsCommand { get; private set; }
        public IAsyncCommand ChangePatientProfileCommand { get; private set; }
        public IAsyncCommand OpenHtnResultInfoCommand { get; private set; }

        /// <summary>
        /// The regimen comparer is built on the step comparer given here, which the checked months
        /// and measure set.
        /// </summary>
        public HtnResultsViewModel(
            INavigation navigation,
            ITherapyService therapyService,
            IComparer<HtnResultStepModel> stepComparer,
            ILogger logger)
            : base(navigation)
        {
            _therapyService = therapyService;
            _logger = logger;
            // The cast requires the registered IComparer<HtnResultStepModel> to be an
            // HtnRegimeStepComparer; any other implementation throws InvalidCastException here.
            _stepComparer = (HtnRegimeStepComparer)stepComparer;
            _regimeComparer = new HtnRegimeComparer(stepComparer);
            ViewRegimeDetailsCommand = new AsyncCommand<HtnRegime>(ViewRegimeDetails, CanNavigate);
            ViewRegimeStepDetailsCommand = new AsyncCommand<HtnResultStepModel>(ViewRegimeStepDetails, CanNavigate);
            ChangePatientProfileCommand = new AsyncCommand(ChangePatientProfile, CanNavigate);
            OpenHtnResultInfoCommand = new AsyncCommand(OpenHtnResultInfo, CanNavigate);
        }

        public override async Task OnNavigated(object parameter)
        {
            // Any other parameter, null included, leaves Regimes unset.
            if (parameter is PatientProfile patientProfile)
            {
                // A failure here propagates to the navigator: Navigation.PushAsync awaits it,
                // while ReplaceRoot discards the task.
                var findTherapyResponse = await _therapyService.GetHtnTherapies(patientProfile);
                _intermediatePatientProfile = findTherapyResponse.IntermediatePatientProfile;
                // Group order, then regimen order, is kept, and each regimen records its group's
                // NameKey as GroupName.
                var regimes = findTherapyResponse.RegimeGroups
                    .SelectMany(g => g.Regimes.Select(r => CreateRegime(r, g.NameKey)))
                    .ToList();

                // Ranking happens before assignment, so the list is published with SortOrder
                // already set.
                Reorder(regimes);
                Regimes = regimes;
            }
        }

        /// <summary>
        /// The steps know their regimen; only the last has no separator, and it is the regimen's
        /// LastStep.
        /// </summary>
        private static HtnRegime CreateRegime(HtnRegimeDto dto, string groupNameKey)
        {
            var regime = new HtnRegime
            {
                Id = dto.Id,
                Name = dto.Name,
                GroupName = groupNameKey,
                Type = dto.Type
            };
            // Every step starts marked IsNotLastItem and only the last is then unmarked; a regimen
            // with no steps makes Last() throw InvalidOperationException.
            var steps = dto.RegimeSteps
                .Select(s => new HtnResultStepModel(s) { Parent = regime, IsNotLastItem = true })
                .ToList();
            steps.Last().IsNotLastItem = false;
            regime.RegimeSteps = steps;
            regime.LastStep = steps.Last();
            return regime;
        }

        /// <summary>
        /// Reranks the current list. Before the first load, Regimes is null and only the comparer
        /// settings are updated.
        /// </summary>
        private void Reorder() => Reorder(Regimes);

        /// <summary>
        /// Gives each regimen its rank, 0 for the best, as SortOrder; all but the last keep their
        /// separator.
        /// </summary>
        private void Reorder(IReadOnlyList<HtnRegime> regimes)
        {
            // The settings are copied before the null check, so the comparer stays in step with
            // the choices even when there is nothing to sort.
            _stepComparer.ThreeMonthsEnabled = ThreeMonthChecked;
            _stepComparer.SixMonthsEnabled = SixMonthChecked;
            _stepComparer.BloodPressureControlType = CheckedBloodPressureControlType;

            if (regimes == null)
            {
                return;
            }

            // The highest-comparing regimen comes first and gets SortOrder 0, and LINQ's stable
            // sort keeps equal regimens in arrival order. With three regimens ranked B, A, C, B
            // gets 0, A gets 1 and C gets 2, and only C loses IsNotLastItem.
            var sorted = regimes.OrderByDescending(r => r, _regimeComparer).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                sorted[i].SortOrder = i;
                sorted[i].IsNotLastItem = i < sorted.Count - 1;
            }
        }

        private async Task ViewRegimeDetails(HtnRegime regime)
        {
            await ViewDetails(new HtnDetailsViewModelParameter { Regime = regime });
        }

        private async Task ViewRegimeStepDetails(HtnResultStepModel step)
        {
            // A step tap sends both the step and its parent regimen; a regimen tap leaves
            // RegimeStep null.
            await ViewDetails(new HtnDetailsViewModelParameter { Regime = step.Parent, RegimeStep = step });
        }

        private async Task ViewDetails(HtnDetailsViewModelParameter parameter)
        {
            // The measure chosen at the moment of tapping travels with the parameter to the
            // details page.
            parameter.IntermediatePatientProfile = _intermediatePatientProfile;
            parameter.BloodPressureControlType = CheckedBloodPressureControlType;
            // A fresh HtnDetailsView is made on each tap; Navigation.PushAsync hands it the
            // parameter through its view model's OnNavigated after pushing.
            await _navigation.PushAsync(new HtnDetailsView(), parameter);
        }

        private async Task ChangePatientProfile()
            => await _navigation.PopAsync();

        private async Task OpenHtnResultInfo()
        {
            // The popup gets its view model from the container directly, not through
            // AutoWireViewModel.
            var htnResultInfoView = new HtnResultInfoView
            {
                BindingContext = AppContainer.Resolve<PopupWithRedirectViewModel>()
            };
            await _navigation.PushPopupAsync(htnResultInfoView);
            // The activity is logged only after the popup push completes, so a failed push writes
            // no entry.
            await _logger.LogUserActivity(nameof(HtnResultsViewModel), "Tapped info");
        }

        protected override void InvalidateCommands(object sender, PropertyChangedEventArgs e)
        {
            // All four commands share CanNavigate, so each must be told to re-query it; the null
            // checks skip commands not yet assigned.
            ViewRegimeDetailsCommand?.RaiseCanExecuteChanged();
            ViewRegimeStepDetailsCommand?.RaiseCanExecuteChanged();
            ChangePatientProfileCommand?.RaiseCanExecuteChanged();
            OpenHtnResultInfoCommand?.RaiseCanExecuteChanged();
        }
    }
}
