/*
 * Loads and presents the detail view of one HCV therapy. OnNavigated takes the chosen therapy
 * overview and intermediate patient profile from its parameter. It asks the therapy service for
 * the regime step details, then turns the result into bindable lists: references, dosages paired
 * with their adverse events, a single cost entry and guideline links. A TherapyName is also built
 * from the translated medicine names. A command opens the quality-of-evidence explanation popup
 * and logs that the user tapped it.
 */
using AsyncAwaitBestPractices.MVVM;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Models;
using SyriRex.Models.Hcv;
using SyriRex.Resources;
using SyriRex.Services;
using SyriRex.Shared.Dto;
using SyriRex.Views;

namespace SyriRex.ViewModels
{
    internal class HcvDetailsViewModel : ViewModelBase
    {
        /// <summary>
        /// Created with its parameterless constructor, so it uses the container's ILocalize
        /// culture. It translates medicine name keys from code rather than from XAML.
        /// </summary>
        private readonly TranslateExtension _translateExtension;
        private readonly ITherapyService _therapyService;
        private readonly ILogger _logger;
        private HcvTherapyOverview _therapy;
        private IReadOnlyList<Hyperlink> _guidelineLinks;
        private IReadOnlyList<Reference> _sixMonthReferences;
        private IReadOnlyList<Reference> _references;
        private IReadOnlyList<CostModel> _costs;
        private IReadOnlyList<DosageAdverseEventModel> _dosageAdverseEvents;
        /// <summary>
        /// Used only to decide whether the extra Dutch guideline link is added.
        /// </summary>
        private ILocalize _localize;
        private string _therapyName;
        private IReadOnlyList<DosageModel> _dosages;

        public HcvTherapyOverview Therapy
        {
            get => _therapy;
            set => SetProperty(ref _therapy, value);
        }

        public IReadOnlyList<Reference> References
        {
            get => _references;
            set => SetProperty(ref _references, value);
        }

        public IReadOnlyList<Reference> SixMonthReferences
        {
            get => _sixMonthReferences;
            set => SetProperty(ref _sixMonthReferences, value);
        }

        public IReadOnlyList<Hyperlink> GuidelineLinks
        {
            get => _guidelineLinks;
            set => SetProperty(ref _guidelineLinks, value);
        }

        public IReadOnlyList<CostModel> Costs
        {
            get => _costs;
            set => SetProperty(ref _costs, value);
        }

        public IReadOnlyList<DosageAdverseEventModel> DosageAdverseEvents
        {
            get => _dosageAdverseEvents;
            set => SetProperty(ref _dosageAdverseEvents, value);
        }

        public string TherapyName
        {
            get => _therapyName;
            set => SetProperty(ref _therapyName, value);
        }

        public IReadOnlyList<DosageModel> Dosages
        {
            get => _dosages;
            set => SetProperty(ref _dosages, value);
        }

        public IAsyncCommand OpenQualityOfEvidenceInfoCommand { get; private set; }

        public HcvDetailsViewModel(
            ILocalize localize,
            ITherapyService therapyService,
            INavigation navigation,
            ILogger logger) : base(navigation)
        {
            _translateExtension = new TranslateExtension();
            _localize = localize;
            _therapyService = therapyService;
            _logger = logger;
            // Guarded by the base CanNavigate, so the popup cannot be opened again while
            // navigation is blocked.
            OpenQualityOfEvidenceInfoCommand = new AsyncCommand(OpenQualityOfEvidenceInfo, CanNavigate);
        }

        public override async Task OnNavigated(object parameter)
        {
            // Any other parameter type leaves every property unset, and nothing is loaded.
            if (parameter is HcvDetailsViewModelParameter hcvDetailsViewModelParameter)
            {
                var therapy = hcvDetailsViewModelParameter.Therapy;

                // The details are requested by regime id and treatment length in weeks, together
                // with the intermediate patient profile collected so far.
                var details = await _therapyService.GetHcvDetails(therapy.RegimeId, 
                    therapy.DurationWeeks, 
                    hcvDetailsViewModelParameter.IntermediatePatientProfile);

                References = GetReferencesList(details.References);

                // This first Dosages list exists so TherapyName can be built from it. The loop
                // below then replaces Dosages with fresh DosageModel instances.
                Dosages = details
                    .RegimeStep?
                    .MedicinDosages
                    .Select(d => new DosageModel(d))
                    .ToList();

                // Translates every medicine dose name key across all dosages and joins them with
                // slashes. For example, keys for two medicines translated as A and B give A/B.
                TherapyName = string.Join("/", Dosages.SelectMany(d => d.MedicinDoses)
                    .Select(d => _translateExtension.Translate(d.NameKey)));

                var dosageAdverseEvents = new List<DosageAdverseEventModel>();

                var dosages = new List<DosageModel>();

                // Builds each DosageModel once and uses that same instance for both Dosages and
                // its DosageAdverseEventModel entry, so each pairing refers to the displayed
                // object.
                foreach (var medicinDosage in details.RegimeStep?.MedicinDosages)
                {
                    var dosage = new DosageModel(medicinDosage);
                    dosages.Add(dosage);

                    var adverseEvents = GetAdverseEvents(medicinDosage.AdverseEvents);

                    dosageAdverseEvents.Add(new DosageAdverseEventModel {Dosage = dosage, AdverseEvents = adverseEvents});
                }

                Dosages = dosages;
                DosageAdverseEvents = dosageAdverseEvents;
                
                // The cost view takes a list, but it only ever holds the single regime step here.
                Costs = new List<CostModel>
                {
                    GetCost(details.RegimeStep)
                };

                // Therapy is assigned after the dependent lists are filled.
                Therapy = therapy;

                // These two guideline links are always shown.
                var guidelineLinks = new List<Hyperlink>
                {
                    new Hyperlink{Text = "AASLD-IDSA", Url = "https://www.hcvguidelines.org/"},
                    new Hyperlink{Text = "EASL", Url = "https://www.journal-of-hepatology.eu/article/S0168-8278(16)30489-5/fulltext"}
                };

                // The culture name prefix decides whether the third, Dutch guideline link is
                // added.
                if (_localize.GetCurrentCulture().Name.StartsWith(AppConstants.DutchCulturePrefix))
                {
                    guidelineLinks.Add(new Hyperlink { Text = "NIV-NVMDL", Url = "https://hcvrichtsnoer.nl/" });
                }

                GuidelineLinks = guidelineLinks;
            }
        }

        /// <summary>
        /// Summarises the step's cost for its full duration in weeks. The only entry is marked as
        /// not followed by another item.
        /// </summary>
        private CostModel GetCost(HcvRegimeStepDetailDto step)
        {
            return new CostModel
            {
                Currency = step.Currency,
                LeftItem = new CostModelItem
                {
                    Cost = step.RegimeCostDuration,
                    Duration = step.DurationWeeks,
                    DurationUnit = "Weeks"
                },
                Dosages = step.MedicinDosages.Select(d => new DosageModel(d)).ToList(),
                IsNotLastItem = false
            };
        }

        /// <summary>
        /// Orders events by SortOrder and then by name key. For example, (1, Nausea), (1, Fatigue)
        /// and (0, Headache) come out as Headache, Fatigue, Nausea. The tie-break compares
        /// untranslated keys, not displayed text.
        /// </summary>
        private List<AdverseEventModel> GetAdverseEvents(List<AdverseEventsDto> adverseEvents)
        {
            return adverseEvents.Select(ae =>
                    new
                    {
                        AdverseEventName = ae.AdverseEventNameKey,
                        Frequency = ae.FrequencyKey,
                        ae.SortOrder
                    })
                .OrderBy(ae => ae.SortOrder)
                .ThenBy(ae => ae.AdverseEventName)
                .Select(ae => new AdverseEventModel
                    {
                        AdverseEventName = ae.AdverseEventName,
                        Frequency = ae.Frequency
                    })
                .ToList();
        }

        /// <summary>
        /// Only the final reference is set to IsNotLastItem false; the others keep whatever the
        /// Reference constructor sets. An empty list is returned with nothing marked.
        /// </summary>
        private List<Reference> GetReferencesList(List<DetailReferenceDto> references)
        {
            var list = references.Select(r => new Reference(r)).ToList();

            var lastReference = list.LastOrDefault();
            if (lastReference != null)
            {
                lastReference.IsNotLastItem = false;
            }

            return list;
        }

        /// <summary>
        /// The popup is awaited before the tap is logged.
        /// </summary>
        private async Task OpenQualityOfEvidenceInfo()
        {
            await _navigation.PushPopupAsync(new QualityOfEvidenceInfoView());
            await _logger.LogUserActivity(nameof(HcvDetailsViewModel), "Tapped quality of evidence info");
        }

        /// <summary>
        /// The null-conditional tolerates this hook running before the constructor has assigned the
        /// command.
        /// </summary>
        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OpenQualityOfEvidenceInfoCommand?.RaiseCanExecuteChanged();
        }
    }
}
