/*
 * Loads and prepares the data for a detail screen of one Htn regime, or of one step of it, once
 * navigation reaches it. OnNavigated reads the passed parameter and picks the summary step. It
 * formats that step's three- and six-month blood-pressure-control figures, then requests details
 * from the therapy service. From the response it builds the references, steps, dosages, costs and
 * adverse-event lists the view binds to. A step in the parameter selects the fixed-detail request
 * and that step's own evidence figures; without one, the whole regime is requested and its
 * evidence is aggregated over the regime's steps. A dose-key order built from one step's medicine
 * list is shared by the step and dosage models so medicines line up across lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Enums;
using SyriRex.Interfaces;
using SyriRex.Models;
using SyriRex.Models.Htn;
using SyriRex.Resources;
using SyriRex.Services;
using SyriRex.Shared.Dto;
using SyriRex.Converters;
using SyriRex.Views;

namespace SyriRex.ViewModels
{
    public class HtnDetailsViewModel : ViewModelBase
    {
        readonly ITherapyService _therapyService;
        readonly ILogger _logger;

        HtnRegime _regime;
        HtnResultStepModel _summaryInfo;
        IReadOnlyList<Hyperlink> _guidelineLinks;
        IReadOnlyList<Reference> _references;
        IReadOnlyList<HtnDetailStepModel> _regimeSteps;
        IReadOnlyList<AdverseEventModel> _adverseEvents;
        IReadOnlyList<DosageModel> _dosages;
        bool _regimeIsNotFixed;
        ILocalize _localize;
        IReadOnlyList<CostModel> _costs;
        HtnRegimeQoE _regimeQoE;
        string _threeMonthBloodPressureControl;
        string _sixMonthBloodPressureControl;
        BloodPressureControlType _bloodPressureControlType;
        ConfidenceIntervalToAveragePercentageConverter _confidenceIntervalToAveragePercentageConverter;

        /// <summary>
        /// StepNumber is computed from Regime and has no backing field, so the setter must raise
        /// its change notification by hand or bindings to it would go stale.
        /// </summary>
        public HtnRegime Regime
        {
            get => _regime;
            set
            {
                SetProperty(ref _regime, value);
                RaisePropertyChanged("StepNumber");
            }
        }
        public HtnResultStepModel SummaryInfo { get => _summaryInfo; set => SetProperty(ref _summaryInfo, value); }
        public string ThreeMonthBloodPressureControl
        {
            get => _threeMonthBloodPressureControl;
            set => SetProperty(ref _threeMonthBloodPressureControl, value);
        }
        public string SixMonthBloodPressureControl
        {
            get => _sixMonthBloodPressureControl;
            set => SetProperty(ref _sixMonthBloodPressureControl, value);
        }
        public BloodPressureControlType BloodPressureControlType
        {
            get => _bloodPressureControlType;
            set => SetProperty(ref _bloodPressureControlType, value);
        }
        public IReadOnlyList<Reference> References { get => _references; set => SetProperty(ref _references, value); }
        public IReadOnlyList<Hyperlink> GuidelineLinks { get => _guidelineLinks; set => SetProperty(ref _guidelineLinks, value); }
        public IReadOnlyList<HtnDetailStepModel> RegimeSteps { get => _regimeSteps; set => SetProperty(ref _regimeSteps, value); }
        public IReadOnlyList<AdverseEventModel> AdverseEvents { get => _adverseEvents; set => SetProperty(ref _adverseEvents, value); }
        public bool RegimeIsNotFixed { get => _regimeIsNotFixed; set => SetProperty(ref _regimeIsNotFixed, value); }
        public IReadOnlyList<DosageModel> Dosages { get => _dosages; set => SetProperty(ref _dosages, value); }
        public IReadOnlyList<CostModel> Costs { get => _costs; private set => SetProperty(ref _costs, value); }
        public HtnRegimeQoE RegimeQoE { get => _regimeQoE; private set => SetProperty(ref _regimeQoE, value); }
        /// <summary>
        /// Null when Regime or its RegimeSteps is null; otherwise the number of steps.
        /// </summary>
        public int? StepNumber => Regime?.RegimeSteps?.Count();

        public IAsyncCommand OpenQualityOfEvidenceInfoCommand { get; private set; }

        public HtnDetailsViewModel(ILocalize localize, ITherapyService therapyService, INavigation navigation, ILogger logger) : base(navigation)
        {
            _localize = localize;
            _therapyService = therapyService;
            _logger = logger;
            // The command can run only while no navigation is in progress; InvalidateCommands
            // re-evaluates this predicate.
            OpenQualityOfEvidenceInfoCommand = new AsyncCommand(OpenQualityOfEvidenceInfo, _ => !_navigation.IsNavigating);
            _confidenceIntervalToAveragePercentageConverter = new ConfidenceIntervalToAveragePercentageConverter();
        }

        public override async Task OnNavigated(object parameter)
        {
            // A null parameter or one of another type skips all loading, leaving earlier values in
            // place, but the guideline links below are still rebuilt.
            if (parameter is HtnDetailsViewModelParameter param)
            {
                BloodPressureControlType = param.BloodPressureControlType;
                Regime = param.Regime;
                // Without a step in the parameter the summary falls back to Regime.LastStep, so
                // Regime must then be non-null.
                SummaryInfo = param.RegimeStep != null ? param.RegimeStep : Regime.LastStep;
                // For LessThan140 the BloodPressureControl interval is shown; for every other type
                // the BloodPressureLessThan140OrMinus20 interval is used. A missing
                // ThreeMonthsInfo passes null to the converter, and any non-string result becomes
                // null through the as cast.
                ThreeMonthBloodPressureControl = ((BloodPressureControlType == BloodPressureControlType.LessThan140)
					? _confidenceIntervalToAveragePercentageConverter.Convert(SummaryInfo.ThreeMonthsInfo?.BloodPressureControl, typeof(string), null, null)
					: _confidenceIntervalToAveragePercentageConverter.Convert(SummaryInfo.ThreeMonthsInfo?.BloodPressureLessThan140OrMinus20, typeof(string), null, null)) as string;
                SixMonthBloodPressureControl = ((BloodPressureControlType == BloodPressureControlType.LessThan140)
					? _confidenceIntervalToAveragePercentageConverter.Convert(SummaryInfo.SixMonthsInfo?.BloodPressureControl, typeof(string), null, null)
					: _confidenceIntervalToAveragePercentageConverter.Convert(SummaryInfo.SixMonthsInfo?.BloodPressureLessThan140OrMinus20, typeof(string), null, null)) as string;
                if (param.RegimeStep != null)
                {
                    // A single chosen step takes its evidence figures straight from that step;
                    // both its SixMonthsInfo and ThreeMonthsInfo must be non-null, as they are
                    // read without null checks.
                    RegimeIsNotFixed = false;
                    RegimeQoE = new HtnRegimeQoE()
                    {
                        SixMonthPatientCount = GetPatientCountString(param.RegimeStep.SixMonthsInfo.PatientCount),
                        SixMonthQoE = param.RegimeStep.SixMonthsInfo.QualityOfEvidence,
                        SixMonthReferenceCount = param.RegimeStep.SixMonthsInfo.ReferenceCount,
                        ThreeMonthPatientCount = GetPatientCountString(param.RegimeStep.ThreeMonthsInfo.PatientCount),
                        ThreeMonthQoE = param.RegimeStep.ThreeMonthsInfo.QualityOfEvidence,
                        ThreeMonthReferenceCount = param.RegimeStep.ThreeMonthsInfo.ReferenceCount
                    };
                    // Properties set above are already visible to the view while this request is
                    // awaited; the lists below keep their earlier values until it completes.
                    var response = await _therapyService.GetHtnDetailsFixed(param.RegimeStep.Id, param.IntermediatePatientProfile);

                    // Only the selected step is passed, so its own medicine list defines the
                    // order.
                    var doseKeyOrder = GetDoseKeyOrder(new List<HtnResultStepModel>() { param.RegimeStep });

                    References = GetReferencesList(response.References);
                    RegimeSteps = response.RegimeSteps.Select(s =>
                    {
                        return new HtnDetailStepModel(s, doseKeyOrder);
                    }).ToList();
                    // Each dosage group is sorted by the position of its first medicine's name key
                    // in doseKeyOrder. Keys not found, and groups without MedicinDoses, sort as 0,
                    // level with the first key.
                    Dosages = response.RegimeSteps.SelectMany(s => s.MedicinDosages.OrderBy(d => d.MedicinDoses?.FirstOrDefault()?.NameKey is string key && doseKeyOrder.ContainsKey(key) ? doseKeyOrder[key] : 0))
                        .Select(d => new DosageModel(d, doseKeyOrder)).ToList();

                    // Costs are derived from RegimeSteps, so this must run after RegimeSteps is
                    // assigned.
                    Costs = GetCosts(RegimeSteps);
                    AdverseEvents = GetAdverseEvents(response.AdverseEvents);
                }
                else
                {
                    RegimeIsNotFixed = true;
                    // Without a chosen step the evidence figures come from the latest steps that
                    // have patients, as worked out in AggregateRegimeStepsQoE.
                    RegimeQoE = AggregateRegimeStepsQoE(param.Regime);

                    var response = await _therapyService.GetHtnDetails(Regime.Id, param.IntermediatePatientProfile);

                    // The order comes from the regime's last step, whose medicine list is passed
                    // on to every step and dosage model.
                    var doseKeyOrder = GetDoseKeyOrder(Regime.RegimeSteps);

                    References = GetReferencesList(response.References);
                    
                    RegimeSteps = response.RegimeSteps.Select(s =>
                    {
                        return new HtnDetailStepModel(s, doseKeyOrder);
                    }).ToList();
                    Dosages = response.RegimeSteps.SelectMany(s => s.MedicinDosages.OrderBy(d => d.MedicinDoses?.FirstOrDefault()?.NameKey is string key && doseKeyOrder.ContainsKey(key) ? doseKeyOrder[key] : 0))
                        .Select(d => new DosageModel(d, doseKeyOrder)).ToList();

                    Costs = GetCosts(RegimeSteps);
                    AdverseEvents = GetAdverseEvents(response.AdverseEvents);
                }
            }

            // The list is rebuilt on each navigation and replaces the previous one.
            var guidelineLinks = new List<Hyperlink>()
            {
                new Hyperlink(){Text = "ACC-AHA", Url = "https://www.ahajournals.org/doi/full/10.1161/HYP.0000000000000065"},
                new Hyperlink(){Text = "ESC-ESH", Url = "https://www.escardio.org/Guidelines/Clinical-Practice-Guidelines/Arterial-Hypertension-Management-of"},
            };

            // The two extra links are added only when the current culture name starts with
            // AppConstants.DutchCulturePrefix.
            if (_localize.GetCurrentCulture().Name.StartsWith(AppConstants.DutchCulturePrefix))
            {
                guidelineLinks.Add(new Hyperlink() { Text = "NHG-CVRM", Url = "https://richtlijnen.nhg.org/standaarden/cardiovasculair-risicomanagement" });
                guidelineLinks.Add(new Hyperlink() { Text = "NIV", Url = "https://richtlijnendatabase.nl/richtlijn/hypertensie_in_de_tweede_en_derde_lijn/startpagina_hypertensie.html" });
            }

            GuidelineLinks = guidelineLinks;
        }

        string GetPatientCountString(int patientCount)
        {
            // Counts below the minimum are shown as "-" instead of a number, so 9 gives "-" and 10
            // gives "10".
            return patientCount < Shared.Constants.Constants.MinPatientCount ? "-" : patientCount.ToString();
        }

        /// <summary>
        /// Searches the steps from last to first, separately for each period, and takes the first
        /// step found with a positive patient count, so the three- and six-month figures may come
        /// from different steps. With three-month counts 12, 0, 0 the first step supplies "12". If
        /// no step has patients the count stays "0", not "-", and the evidence and reference values
        /// keep their defaults.
        /// </summary>
        HtnRegimeQoE AggregateRegimeStepsQoE(HtnRegime regime)
        {
            var qoE = new HtnRegimeQoE()
            {
                ThreeMonthPatientCount = "0",
                SixMonthPatientCount = "0",
            };

            for (int i = regime.RegimeSteps.Count - 1; i >= 0; i--)
            {
                var step = regime.RegimeSteps[i];
                // The lifted comparison is false when the step or its info is null, so such steps
                // are skipped rather than throwing.
                if (step?.ThreeMonthsInfo?.PatientCount > 0)
                {
                    qoE.ThreeMonthPatientCount = GetPatientCountString(step.ThreeMonthsInfo.PatientCount);
                    qoE.ThreeMonthQoE = step.ThreeMonthsInfo.QualityOfEvidence;
                    qoE.ThreeMonthReferenceCount = step.ThreeMonthsInfo.ReferenceCount;
                    break;
                }
            }

            for (int i = regime.RegimeSteps.Count - 1; i >= 0; i--)
            {
                var step = regime.RegimeSteps[i];
                if (step?.SixMonthsInfo?.PatientCount > 0)
                {
                    qoE.SixMonthPatientCount = GetPatientCountString(step.SixMonthsInfo.PatientCount);
                    qoE.SixMonthQoE = step.SixMonthsInfo.QualityOfEvidence;
                    qoE.SixMonthReferenceCount = step.SixMonthsInfo.ReferenceCount;
                    break;
                }
            }

            return qoE;
        }

        /// <summary>
        /// Maps each medicine NameKey of the last step to its position, so keys A, B give A→0, B→1.
        /// An empty step sequence gives an empty map. A repeated or null NameKey makes
        /// Dictionary.Add throw.
        /// </summary>
        Dictionary<string, int> GetDoseKeyOrder(IEnumerable<HtnResultStepModel> steps)
        {
            var doseKeyOrder = new Dictionary<string, int>();
            if (steps.Count() > 0)
            {
                var lastStep = steps.Last();
                for (int i = 0; i < lastStep.MedicinDoses.Count; i++)
                {
                    doseKeyOrder.Add(lastStep.MedicinDoses[i].NameKey, i);
                }
            }
            return doseKeyOrder;
        }

        /// <summary>
        /// Only the name key and frequency key are kept; entries are ordered by SortOrder, and
        /// equal SortOrder values are ordered by name key.
        /// </summary>
        List<AdverseEventModel> GetAdverseEvents(List<AdverseEventsDto> adverseEvents)
        {
            return adverseEvents.Select(ae => new { AdverseEventName = ae.AdverseEventNameKey, Frequency = ae.FrequencyKey, ae.SortOrder })
                .OrderBy(ae => ae.SortOrder).ThenBy(ae => ae.AdverseEventName).Select(ae => new AdverseEventModel()
                {
                    AdverseEventName = ae.AdverseEventName,
                    Frequency = ae.Frequency
                }).ToList();
        }

        /// <summary>
        /// Drops repeats that match on author, issue date, journal name and URL, keeping the first
        /// occurrence and the input order; three entries whose first and third match give two. The
        /// last remaining item is flagged as last, while the others keep the flag the Reference
        /// constructor gives them. An empty input gives an empty list.
        /// </summary>
        List<Reference> GetReferencesList(List<DetailReferenceDto> references)
        {
            var seenReferences = new HashSet<(string Author, string JournalIssueDate, string JournalName, string Url)>();
            var referenceList = new List<Reference>();
            foreach (var reference in references)
            {
                if (!seenReferences.Contains((reference.Author, reference.JournalIssueDate, reference.JournalName, reference.Url)))
                {
                    seenReferences.Add((reference.Author, reference.JournalIssueDate, reference.JournalName, reference.Url));
                    referenceList.Add(new Reference(reference));
                }
            }
            var lastItem = referenceList.LastOrDefault();
            if (lastItem != null)
            {
                lastItem.IsNotLastItem = false;
            }
            return referenceList;
        }

        /// <summary>
        /// Builds one cost entry per step, pairing its four-week cost with its one-year cost and
        /// the step's dosages; the spans and unit words are fixed here. As with references, only
        /// the final entry has IsNotLastItem cleared.
        /// </summary>
        List<CostModel> GetCosts(IReadOnlyList<HtnDetailStepModel> regimeSteps)
        {
            var costs = new List<CostModel>();
            foreach (var regimeStep in regimeSteps)
            {
                costs.Add(new CostModel()
                {
                    Currency = regimeStep.Currency,
                    LeftItem = new CostModelItem()
                    {
                        Cost = regimeStep.RegimeCostFourWeeks,
                        Duration = 4,
                        DurationUnit = "Weeks"
                    },
                    RightItem = new CostModelItem()
                    {
                        Cost = regimeStep.RegimeCostOneYear,
                        Duration = 1,
                        DurationUnit = "Year"
                    },
                    Dosages = regimeStep.MedicinDosages
                });
            }
            var lastItem = costs.LastOrDefault();
            if (lastItem != null)
            {
                lastItem.IsNotLastItem = false;
            }
            return costs;
        }

        /// <summary>
        /// The activity is logged only after the popup push completes; a failure in the push skips
        /// the log.
        /// </summary>
        async Task OpenQualityOfEvidenceInfo()
        {
            await _navigation.PushPopupAsync(new QualityOfEvidenceInfoView());
            await _logger.LogUserActivity(nameof(HtnDetailsViewModel), "Tapped quality of evidence info");
        }

        /// <summary>
        /// Re-evaluates the command's can-execute predicate, which reads _navigation.IsNavigating.
        /// The null check covers calls made before the constructor assigns the command.
        /// </summary>
        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OpenQualityOfEvidenceInfoCommand?.RaiseCanExecuteChanged();
        }
    }
}
