/*
 * Drives the hypertension flow on a started phone. A profile filled with a given etiology is
 * searched, and the tests read the result cards, their period checkboxes and measure picker, the
 * regimen and step details and the info popup. Card order depends on which periods are checked and
 * which measure is picked, so the tests re-read the cards after each change.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyriRex.Controls;
using SyriRex.Models.Htn;
using SyriRex.Shared.Enum;
using SyriRex.ViewModels;
using SyriRex.Views;
using Xamarin.Forms;
using Xunit;

namespace SyriRex.Tests
{
    public class HypertensionTests
    {
        /// <summary>
        /// Fills the profile with the given etiology, searches and returns the results page.
        /// </summary>
        private static async Task<HtnResultsView> Results(Phone phone, string etiology = "Essential hypertension")
        {
            var profile = await Profiles.FilledHypertension(phone, etiology);
            await profile.SearchCommand.ExecuteAsync();
            return phone.PageOf<HtnResultsView>();
        }

        /// <summary>
        /// Sorts the lazily created cards by grid row to match the screen; IsType fails the test if
        /// a slot holds anything but a ResultExpander.
        /// </summary>
        private static List<ResultExpander> Cards(Page page) =>
            page.Descendants().OfType<ExpanderGrid>().Single().Children.OfType<LazyView>()
                .OrderBy(Grid.GetRow)
                .Select(v => Assert.IsType<ResultExpander>(v.Content))
                .ToList();

        [Fact]
        public async Task TheResultsAreOrderedByTheCheckedMonthsAndMeasure()
        {
            var phone = await Phone.Start();
            var results = await Results(phone);

            Assert.Equal("Results Hypertension", Phone.ViewModelOf<HtnResultsViewModel>(results).Title);
            var cards = Cards(results);
            Assert.Equal(
                new[] { "Valsartan/hydrochlorothiazide (Angiotensin receptor blocker)", "Lisinopril (ACE inhibitor)", "Losartan (Angiotensin receptor blocker)", "Perindopril/amlodipine (ACE inhibitor)" },
                cards.Select(c => c.HeaderTitle.ToString()));
            // Each card shows a three-month row and a six-month row of five values after the QoE
            // header.
            Assert.Equal(new[] { "3", "69%", "12%", "11", "50", "6", "71%", "13%", "11", "42" }, Phone.Texts(cards[0]).SkipWhile(t => t != "QoE").Skip(1));

            // The first checkbox stands for three months and the second for six months, as the
            // values below show.
            var checkBoxes = Phone.Shown<CheckBox>(results).ToList();
            // Without six months the order changes, with Perindopril moving ahead of Losartan.
            checkBoxes[1].IsChecked = false;
            Assert.Equal(new[] { "Valsartan/hydrochlorothiazide (Angiotensin receptor blocker)", "Lisinopril (ACE inhibitor)", "Perindopril/amlodipine (ACE inhibitor)", "Losartan (Angiotensin receptor blocker)" },
                Cards(results).Select(c => c.HeaderTitle.ToString()));
            // cards still holds the card objects read before the reordering, so cards[0] is still
            // the Valsartan card, now showing only its three-month row.
            Assert.Equal(new[] { "3", "69%", "12%", "11", "50" }, Phone.Texts(cards[0]).SkipWhile(t => t != "QoE").Skip(1));
            // With no period checked every value shows '-', and Lisinopril becomes first.
            checkBoxes[0].IsChecked = false;
            Assert.Equal(new[] { "-", "-", "-", "-", "-" }, Phone.Texts(cards[0]).SkipWhile(t => t != "QoE").Skip(1));
            Assert.Equal("Lisinopril (ACE inhibitor)", Cards(results)[0].HeaderTitle.ToString());

            checkBoxes[0].IsChecked = true;
            checkBoxes[1].IsChecked = true;
            cards[0].IsExpanded = true;
            // Picking the second measure closes every open card, puts Lisinopril first and changes
            // the values shown.
            Phone.Shown<Picker>(results).Single().SelectedIndex = 1;

            Assert.All(cards, c => Assert.False(c.IsExpanded));
            Assert.Equal("Lisinopril (ACE inhibitor)", Cards(results)[0].HeaderTitle.ToString());
            Assert.Equal(new[] { "3", "72%", "15%", "6", "70", "6", "80%", "16%", "6", "45" }, Phone.Texts(Cards(results)[0]).SkipWhile(t => t != "QoE").Skip(1));
        }
    

        [Fact]
        public async Task ACardOpensTheDetailsOfItsWholeRegimen()
        {
            var phone = await Phone.Start();
            var results = await Results(phone);
            // Lisinopril is a titration regimen of three steps.
            var card = Cards(results).Single(c => c.HeaderTitle.ToString().StartsWith("Lisinopril"));
            card.IsExpanded = true;
            var steps = Phone.Texts(card);
            Assert.Equal(new[] { "Lisinopril 10 mg", "Lisinopril 20 mg", "Lisinopril 20 mg + Hydrochlorothiazide 12.5 mg" }, steps.Where(t => t.EndsWith(" mg")));
            // No step of this regimen offers a details label of its own.
            Assert.DoesNotContain("details", steps.SkipWhile(t => t != "Lisinopril 10 mg"));

            // The regimen grid with a gesture recognizer opens the details of the whole regimen.
            Phone.Tap(Phone.Shown<Grid>(card).First(g => g.GestureRecognizers.Count > 0 && g.BindingContext is HtnRegime));

            // The details load without being awaited, so the test waits for the page and its
            // GuidelineLinks.
            await Phone.Until(() => phone.Page is HtnDetailsView page && Phone.ViewModelOf<HtnDetailsViewModel>(page).GuidelineLinks != null);
            var details = phone.PageOf<HtnDetailsView>();
            Phone.Tap(Phone.Shown<PointerCursorLabel>(details).Single(l => l.Text == "expand all"));
            var texts = Phone.Texts(details).SkipWhile(t => t != "Menu").Skip(1).ToList();
            Assert.Equal(new[] { "Lisinopril 20 mg + Hydrochlorothiazide 12.5 mg", "Titration", "3 mo. 68%", "6 mo. 70%", "expand all" }, texts.Take(5));
            Assert.Equal(new[] { "3 mo.", "6 mo.", "Class", "Medium", "Medium", "Patients", "70", "45", "References", "2", "2" },
                texts.SkipWhile(t => t != "Quality of evidence").Skip(1).Take(11));
            // 'References' first appears as a row of the evidence table, so the reference list
            // follows its second occurrence.
            Assert.Equal(new[] { "Williams B, Eur Heart J, Sep 2018", "Law MR, BMJ, May 2009", "Dosage" },
                texts.SkipWhile(t => t != "References").Skip(1).SkipWhile(t => t != "References").Skip(1).Take(3));
            Assert.Equal(new[] { "Step", "Dosage", "1.", "Lisinopril 10 mg", "2.", "Lisinopril 20 mg", "3.", "Lisinopril 20 mg + Hydrochlorothiazide 12.5 mg", "Adverse events" },
                texts.SkipWhile(t => t != "Dosage").Skip(1).Take(9));
            Assert.Equal(new[] { "Frequency", "Cough", "Common", "Dizziness", "Common", "Low potassium", "Common", "Cost" },
                texts.SkipWhile(t => t != "Adverse events").Skip(1).Take(8));
            // Each cost shows a dosage with its price for four weeks and for one year.
            Assert.Equal(new[] { "Lisinopril 10 mg", "4 weeks", "\u20ac 4", "1 year", "\u20ac 46" },
                texts.SkipWhile(t => t != "Cost").Skip(1).Take(5));
            Assert.Equal(new[] { "Guidelines", "ACC-AHA", "ESC-ESH" }, texts.SkipWhile(t => t != "Guidelines"));
        }

        [Fact]
        public async Task AStepOfAFixedRegimenOpensItsOwnDetailsWhoseQualityInfoLeadsToTheMethodology()
        {
            var phone = await Phone.Start();
            var card = Cards(await Results(phone)).Single(c => c.HeaderTitle.ToString().StartsWith("Perindopril"));
            card.IsExpanded = true;
            // The fixed Perindopril regimen has a details label for each of its two steps.
            var stepDetails = Phone.Shown<PointerCursorLabel>(card).Where(l => l.BindingContext is HtnResultStepModel).ToList();
            Assert.Equal(2, stepDetails.Count);

            // Tapping the label's parent view opens the details of the first step.
            Phone.Tap((View)stepDetails[0].Parent);

            await Phone.Until(() => phone.Page is HtnDetailsView page && Phone.ViewModelOf<HtnDetailsViewModel>(page).GuidelineLinks != null);
            var details = Phone.ViewModelOf<HtnDetailsViewModel>(phone.Page);
            // The step's details cover only that step: one medicine text, its own evidence, one
            // cost of 9 and one reference.
            Assert.False(details.RegimeIsNotFixed);
            Assert.Equal(new[] { "Perindopril 5 mg + Amlodipine 5 mg" }, Phone.Texts(phone.Page).Where(t => t.StartsWith("Perindopril")).Distinct());
            Assert.Equal(("150", QualityOfEvidence.High), (details.RegimeQoE.ThreeMonthPatientCount, details.RegimeQoE.ThreeMonthQoE));
            Assert.Equal(new[] { 9d }, details.Costs.Select(c => c.LeftItem.Cost));
            Assert.Single(details.References);

            await details.OpenQualityOfEvidenceInfoCommand.ExecuteAsync();
            await Phone.ViewModelOf<QualityOfEvidenceInfoViewModel>(phone.Popups.Single()).RedirectMethodologyCommand.ExecuteAsync();

            phone.PageOf<MethodologyView>();
            Assert.Contains("HtnDetailsViewModel: Tapped quality of evidence info", Phone.BackendLog);
        }

        [Fact]
        public async Task AProfileThatNoRegimenFitsOffersToChangeIt()
        {
            var phone = await Phone.Start();
            // Secondary hypertension matches no regimen, so no period checkboxes are shown.
            var results = await Results(phone, "Secondary hypertension");

            Assert.Contains("No therapies were found for this profile.", Phone.Texts(results));
            Assert.Empty(Phone.Shown<CheckBox>(results));
            // The change command is awaited here, so the profile page is already shown without
            // waiting.
            await Phone.ViewModelOf<HtnResultsViewModel>(results).ChangePatientProfileCommand.ExecuteAsync();

            phone.PageOf<PatientProfileView>();
        }

        [Fact]
        public async Task TheResultInfoLeadsToTheMethodology()
        {
            var phone = await Phone.Start();
            var viewModel = Phone.ViewModelOf<HtnResultsViewModel>(await Results(phone));

            // The info popup redirects to the methodology, and the tap is logged.
            await viewModel.OpenHtnResultInfoCommand.ExecuteAsync();
            var info = Assert.IsType<HtnResultInfoView>(phone.Popups.Single());
            await Phone.ViewModelOf<PopupWithRedirectViewModel>(info).RedirectMethodologyCommand.ExecuteAsync();

            phone.PageOf<MethodologyView>();
            Assert.Contains("HtnResultsViewModel: Tapped info", Phone.BackendLog);
        }
    }
}
