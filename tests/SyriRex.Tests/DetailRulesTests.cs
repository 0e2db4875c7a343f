/*
 * Builds the hypertension and hepatitis C detail view models with a fake therapy service, then
 * calls OnNavigated as a page change would. The tests check what the view models derive from the
 * prepared answers. The fake returns the same response for any id, so each test controls exactly
 * what the backend says. The checks cover which step the quality of evidence comes from, the order
 * of dosages and adverse events, dropping a repeated reference, and marking every list item except
 * the last.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using SyriRex.Interfaces;
using SyriRex.Models;
using SyriRex.Models.Hcv;
using SyriRex.Models.Htn;
using SyriRex.Resources;
using SyriRex.Services;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;
using SyriRex.Shared.Request;
using SyriRex.ViewModels;
using Xunit;

namespace SyriRex.Tests
{
    /// <summary>
    /// The rules the detail pages apply to what the backend answers, on answers made to show them.
    /// </summary>
    public class DetailRulesTests
    {
        /// <summary>
        /// Answers hands back whatever response was stored in Htn or Hcv and ignores the ids and
        /// the intermediate profile; the searches throw because these tests never call them.
        /// </summary>
        private class Answers : ITherapyService
        {
            public HtnRegimeDetailsResponse Htn;
            public HcvRegimeDetailsResponse Hcv;

            public Task<FindHcvTherapyResponse> GetHcvTherapies(PatientProfile profile) => throw new System.NotSupportedException();
            public Task<FindHtnTherapyResponse> GetHtnTherapies(PatientProfile profile) => throw new System.NotSupportedException();
            public Task<HtnRegimeDetailsResponse> GetHtnDetails(long regimeId, List<int> intermediatePatientProfile) => Task.FromResult(Htn);
            public Task<HtnRegimeDetailsResponse> GetHtnDetailsFixed(long regimeStepId, List<int> intermediatePatientProfile) => Task.FromResult(Htn);
            public Task<HcvRegimeDetailsResponse> GetHcvDetails(long therapyId, int durationWeeks, List<int> intermediatePatientProfile) => Task.FromResult(Hcv);
        }

        /// <summary>
        /// Step gives every step three-month info but gives six-month info only when a patient
        /// count is passed. It uses reference counts 1 and 2 so an assertion can tell which period
        /// a value came from, and the medicines become doses that carry only a name.
        /// </summary>
        private static HtnResultStepModel Step(int threeMonthPatients, QualityOfEvidence threeMonthQuality, int? sixMonthPatients, params string[] medicines) =>
            new HtnResultStepModel(new HtnResultRegimeStepDto
            {
                ThreeMonthsInfo = new HtnStepInfoDto { PatientCount = threeMonthPatients, QualityOfEvidence = threeMonthQuality, ReferenceCount = 1 },
                SixMonthsInfo = sixMonthPatients == null ? null : new HtnStepInfoDto { PatientCount = sixMonthPatients.Value, QualityOfEvidence = QualityOfEvidence.High, ReferenceCount = 2 },
                MedicinDoses = medicines.Select(m => new MedicinDoseDescriptionDto { NameKey = m }).ToList()
            });

        /// <summary>
        /// A dosage with a single dose named after the medicine, so assertions can identify dosages
        /// by that name.
        /// </summary>
        private static HtnMedicinDosageDto Dosage(string medicine) =>
            new HtnMedicinDosageDto { MedicinDoses = new List<MedicinDoseValueDto> { new MedicinDoseValueDto { NameKey = medicine } } };

        /// <summary>
        /// Equal authors give equal reference texts, which is how a duplicate reference is built
        /// below.
        /// </summary>
        private static DetailReferenceDto Reference(string author) =>
            new DetailReferenceDto { Author = author, JournalName = "J", JournalIssueDate = "2020", Url = "https://journals.example/" + author };

        [Fact]
        public async Task AHypertensionRegimenTakesItsEvidenceFromItsLastStepsWithPatientsAndOrdersDosesAsItsLastStep()
        {
            // The last step has 5 patients, Low quality and no six-month info; the first has 50
            // patients with Medium quality at three months and 90 at six. The expected three-month
            // values come from the last step, with its count shown as '-'. The six-month ones come
            // from the first step, giving 90, High and 2.
            var steps = new[] { Step(50, QualityOfEvidence.Medium, 90, "B"), Step(5, QualityOfEvidence.Low, null, "B", "A") };
            var regime = new HtnRegime { Id = 1, RegimeSteps = steps, LastStep = steps[1] };
            var answers = new Answers
            {
                Htn = new HtnRegimeDetailsResponse
                {
                    References = new List<DetailReferenceDto> { Reference("X"), Reference("Y"), Reference("X") },
                    AdverseEvents = new List<AdverseEventsDto>(),
                    RegimeSteps = new List<HtnRegimeStepDetailDto>
                    {
                        new HtnRegimeStepDetailDto { Index = 1, MedicinDosages = new List<HtnMedicinDosageDto> { Dosage("B") } },
                        new HtnRegimeStepDetailDto { Index = 2, MedicinDosages = new List<HtnMedicinDosageDto> { Dosage("A"), Dosage("B") } }
                    }
                }
            };
            var viewModel = new HtnDetailsViewModel(new Localize(), answers, new Navigation(PopupNavigation.Instance), null);

            // OnNavigated fetches the details and fills every property read below, so it must
            // finish first.
            await viewModel.OnNavigated(new HtnDetailsViewModelParameter { Regime = regime });

            Assert.Equal(("-", QualityOfEvidence.Low, 1), (viewModel.RegimeQoE.ThreeMonthPatientCount, viewModel.RegimeQoE.ThreeMonthQoE, viewModel.RegimeQoE.ThreeMonthReferenceCount));
            Assert.Equal(("90", QualityOfEvidence.High, 2), (viewModel.RegimeQoE.SixMonthPatientCount, viewModel.RegimeQoE.SixMonthQoE, viewModel.RegimeQoE.SixMonthReferenceCount));
            // Dosages are flattened in step order, and step 2 takes the last step's medicine
            // order, giving B, then B and A.
            Assert.Equal(new[] { "B", "B", "A" }, viewModel.Dosages.Select(d => d.MedicinDoses.Single().NameKey));
            Assert.Equal(new[] { "B", "A" }, viewModel.RegimeSteps[1].MedicinDosages.Select(d => d.MedicinDoses.Single().NameKey));
            // The repeated X is dropped, each text reads author, journal and issue date, and only
            // the last kept reference is unmarked.
            Assert.Equal(new[] { (true, "X, J, 2020"), (false, "Y, J, 2020") }, viewModel.References.Select(r => (r.IsNotLastItem, r.Text)));
            // Only the last cost entry has IsNotLastItem false.
            Assert.Equal(new[] { true, false }, viewModel.Costs.Select(c => c.IsNotLastItem));
        }

        [Fact]
        public async Task AHypertensionDosageWithoutDosesSortsFirst()
        {
            var steps = new[] { Step(50, QualityOfEvidence.Medium, 90, "B", "A") };
            var answers = new Answers
            {
                Htn = new HtnRegimeDetailsResponse
                {
                    References = new List<DetailReferenceDto>(),
                    AdverseEvents = new List<AdverseEventsDto>(),
                    RegimeSteps = new List<HtnRegimeStepDetailDto>
                    {
                        new HtnRegimeStepDetailDto
                        {
                            Index = 1,
                            MedicinDosages = new List<HtnMedicinDosageDto> { Dosage("A"), new HtnMedicinDosageDto { MedicinDoses = new List<MedicinDoseValueDto>() }, new HtnMedicinDosageDto() }
                        }
                    }
                }
            };
            var viewModel = new HtnDetailsViewModel(new Localize(), answers, new Navigation(PopupNavigation.Instance), null);

            await viewModel.OnNavigated(new HtnDetailsViewModelParameter { Regime = new HtnRegime { Id = 1, RegimeSteps = steps, LastStep = steps[0] } });

            // Both dosages without doses come before A, with the empty list ahead of the null one
            // as they were given; this holds in the flat list and in the step alike.
            Assert.Equal(new int?[] { 0, null, 1 }, viewModel.Dosages.Select(d => d.MedicinDoses?.Count));
            Assert.Equal(new int?[] { 0, null, 1 }, viewModel.RegimeSteps.Single().MedicinDosages.Select(d => d.MedicinDoses?.Count));
        }

        [Fact]
        public async Task AHepatitisCTherapyListsAdverseEventsBySortOrderThenNameAndMarksItsLastReference()
        {
            await Phone.Start();
            var answers = new Answers
            {
                Hcv = new HcvRegimeDetailsResponse
                {
                    References = new List<DetailReferenceDto> { Reference("X"), Reference("Y") },
                    RegimeStep = new HcvRegimeStepDetailDto
                    {
                        MedicinDosages = new List<HcvMedicinDosageDto>
                        {
                            new HcvMedicinDosageDto
                            {
                                // Two events share sort order 2 and one has 1, so the expected
                                // order is Rash by sort order, then Headache before Nausea by
                                // name.
                                MedicinDoses = new List<MedicinDoseValueDto> { new MedicinDoseValueDto { NameKey = "M" } },
                                AdverseEvents = new List<AdverseEventsDto>
                                {
                                    new AdverseEventsDto { AdverseEventNameKey = "Nausea", SortOrder = 2 },
                                    new AdverseEventsDto { AdverseEventNameKey = "Headache", SortOrder = 2 },
                                    new AdverseEventsDto { AdverseEventNameKey = "Rash", SortOrder = 1 }
                                }
                            }
                        }
                    }
                }
            };
            var viewModel = new HcvDetailsViewModel(new Localize(), answers, new Navigation(PopupNavigation.Instance), null);
            // The overview carries only id 1; the therapy name is taken afterwards from the
            // dosage's medicine M.
            var therapy = new HcvTherapyOverview(new HcvRegimeStepOverviewDto(), 1);

            await viewModel.OnNavigated(new HcvDetailsViewModelParameter { Therapy = therapy });

            Assert.Equal(new[] { "Rash", "Headache", "Nausea" }, viewModel.DosageAdverseEvents.Single().AdverseEvents.Select(a => a.AdverseEventName));
            // The adverse event group refers to the very dosage object that Dosages holds.
            Assert.Same(viewModel.Dosages.Single(), viewModel.DosageAdverseEvents.Single().Dosage);
            Assert.Equal(new[] { true, false }, viewModel.References.Select(r => r.IsNotLastItem));
            Assert.Equal("M", viewModel.TherapyName);
        }
    }
}
