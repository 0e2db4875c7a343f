/*
 * Drives the hepatitis C flow on a started phone. A filled profile is searched, and the tests read
 * the result cards, the empty result, the info popups and the detail pages through the texts and
 * controls shown. Results and Cards are shared helpers, and each test starts its own phone before
 * using them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using SyriRex.Comparers;
using SyriRex.Controls;
using SyriRex.Models.Hcv;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;
using SyriRex.ViewModels;
using SyriRex.Views;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xunit;

namespace SyriRex.Tests
{
    public class HepatitisCTests
    {
        /// <summary>
        /// Fills the profile with the given liver disease and risk factors, runs the search and
        /// returns the results page it led to.
        /// </summary>
        private static async Task<HcvResultsView> Results(Phone phone, string liverDisease = "No cirrhosis", params string[] riskFactors)
        {
            var profile = await Profiles.FilledHepatitisC(phone, liverDisease, riskFactors);
            await profile.SearchCommand.ExecuteAsync();
            return phone.PageOf<HcvResultsView>();
        }

        /// <summary>
        /// Cards are the LazyView children of the page's single ExpanderGrid, sorted by grid row so
        /// the list matches the order on screen rather than the order of the children.
        /// </summary>
        private static List<ResultExpander> Cards(Page page) =>
            page.Descendants().OfType<ExpanderGrid>().Single().Children.OfType<LazyView>()
                .OrderBy(Grid.GetRow)
                .Select(v => (ResultExpander)v.Content)
                .ToList();

        [Fact]
        public async Task TheResultsShowOneCardPerGroupBestFirst()
        {
            var phone = await Phone.Start();
            var results = await Results(phone);

            Assert.Equal("Results Hepatitis C", Phone.ViewModelOf<HcvResultsViewModel>(results).Title);
            var cards = Cards(results);
            Assert.Equal(new[] { "Pangenotypic", "Genotype specific" }, cards.Select(c => c.HeaderTitle.ToString()));
            // Skip(1) drops the card's first text, leaving the column headers followed by one row
            // of values.
            Assert.Equal(
                new[] { "Weeks", "SVR %", "AE %", "Cost \u20ac", "QoE", "12", "98%", "10", "45,000", "120" },
                Phone.Texts(cards[0]).Skip(1));

            cards[1].IsExpanded = true;
            var regimens = Phone.Texts(cards[1]);
            // Only regimen names contain a slash, which picks them out from the figures.
            Assert.Equal(new[] { "Ledipasvir/sofosbuvir", "Elbasvir/grazoprevir" }, regimens.Where(t => t.Contains('/')));
            Assert.Equal(new[] { "12", "96%", "<1", "60,000", "150", "8", "94%", "<1", "40,000", "30" },
                regimens.SkipWhile(t => t != "QoE").Skip(1).Take(10));
            // BoxViews with a default color and a blue background divide the regimens, so two
            // regimens give exactly one.
            var separators = Phone.Shown<BoxView>(cards[1]).Where(b => b.Color == Color.Default && b.BackgroundColor == (Color)Application.Current.Resources["SyriRexBlue"]);
            Assert.Single(separators);

            // Opening the first card closes the second, and a BoxView in the grid takes opacity
            // 0.4.
            cards[0].IsExpanded = true;
            Assert.False(cards[1].IsExpanded);
            Assert.Contains(results.Descendants().OfType<ExpanderGrid>().Single().Children.OfType<BoxView>(), b => b.Opacity == 0.4);
        }

        [Fact]
        public async Task AProfileThatNoRegimenFitsOffersToChangeIt()
        {
            var phone = await Phone.Start();
            // Decompensated cirrhosis with renal impairment matches no regimen.
            var results = await Results(phone, "Decompensated cirrhosis", "Renal impairment");

            Assert.Contains("No therapies were found for this profile.", Phone.Texts(results));
            Assert.Empty(Cards(results));
            var changeProfile = Phone.Shown<Button>(results).Single();
            Assert.Equal("Change profile", changeProfile.Text);

            // Execute does not return the navigation task, so Phone.Until waits for the profile
            // page instead.
            changeProfile.Command.Execute(null);

            await Phone.Until(() => phone.Page is PatientProfileView);
        }

        [Fact]
        public async Task TheResultInfoLeadsToTheMethodology()
        {
            var phone = await Phone.Start();
            var viewModel = Phone.ViewModelOf<HcvResultsViewModel>(await Results(phone));

            // The info opens as a popup and the tap is logged; the redirect closes the popup and
            // shows the methodology page.
            await viewModel.OpenHcvResultInfoCommand.ExecuteAsync();
            var info = Assert.IsType<HcvResultInfoView>(phone.Popups.Single());
            Assert.Contains("HcvResultsViewModel: Tapped info", Phone.BackendLog);
            await Phone.ViewModelOf<PopupWithRedirectViewModel>(info).RedirectMethodologyCommand.ExecuteAsync();

            Assert.Empty(phone.Popups);
            phone.PageOf<MethodologyView>();
        }

        [Fact]
        public async Task ATherapyOpensItsDetails()
        {
            var phone = await Phone.Start();
            var results = await Results(phone);
            var card = Cards(results)[0];
            card.IsExpanded = true;
            // Several grids can share therapy 1001 as binding context; the one with a gesture
            // recognizer is the tappable row.
            var row = Phone.Shown<Grid>(card).First(g => g.BindingContext is HcvTherapyOverview therapy && therapy.Id == 1001 && g.GestureRecognizers.Count > 0);

            Phone.Tap(row);

            // The details load after the tap without being awaited, so the test waits until the
            // details page is shown and its GuidelineLinks are set.
            await Phone.Until(() => phone.Page is HcvDetailsView details && Phone.ViewModelOf<HcvDetailsViewModel>(details).GuidelineLinks != null);
            var page = phone.PageOf<HcvDetailsView>();
            // Skipping the texts up to 'Menu' leaves the page content, starting at the therapy
            // name.
            var texts = Phone.Texts(page).SkipWhile(t => t != "Menu").Skip(1).ToList();
            Assert.Equal(new[] { "Sofosbuvir/Velpatasvir", "Fixed regimen", "12 wk", "SVR % 98%", "AE % 10", "\u20ac 45,000", "120" }, texts.Take(7));
            var expanders = page.Descendants().OfType<DetailExpander>().ToList();
            Assert.Equal(
                new[] { "Quality of evidence", "References", "Dosage", "Adverse events", "Cost", "Drug interactions", "Guidelines" },
                expanders.Select(e => e.HeaderTitle));

            // Tapping 'expand all' opens every expander, so the texts read below include each
            // section's content.
            Phone.Tap(Phone.Shown<PointerCursorLabel>(page).Single(l => l.Text == "expand all"));

            Assert.All(expanders, e => Assert.True(e.IsExpanded));
            texts = Phone.Texts(page);
            Assert.Contains("Feld JJ, N Engl J Med, Dec 2015", texts);
            Assert.Contains("1 tablet 1 time a day", texts);
            Assert.Equal(new[] { "Sofosbuvir 400 mg", "Frequency", "Fatigue", "Common", "Headache", "Common", "Velpatasvir 100 mg", "Frequency", "Nausea", "Uncommon" },
                texts.SkipWhile(t => t != "Adverse events").Skip(1).Take(10));
            Assert.Equal(new[] { "Sofosbuvir 400 mg + Velpatasvir 100 mg", "12 weeks", "\u20ac 45,000" },
                texts.SkipWhile(t => t != "Cost").Skip(1).Take(3));
            Assert.Equal(new[] { "HEP Drug Interactions Checker", "Guidelines", "AASLD-IDSA", "EASL" }, texts.SkipWhile(t => t != "Drug interactions").Skip(1));
        }

        [Fact]
        public async Task TheQualityOfEvidenceInfoLeadsToTheMethodologyAndADutchPhoneGetsTheDutchGuideline()
        {
            var phone = await Phone.Start();
            // The second card's last regimen is opened through the command while the UI culture is
            // Dutch, which adds a third guideline link. The finally block restores the culture so
            // the code that follows keeps its own.
            var card = Cards(await Results(phone))[1];
            var regimen = ((HcvRegimeGroup)card.BindingContext).Regimes.Last();
            var culture = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo("nl-NL");
            try
            {
                await Phone.ViewModelOf<HcvResultsViewModel>(phone.Page).ViewDetailsCommand.ExecuteAsync(regimen.BestTherapy);
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
            var details = Phone.ViewModelOf<HcvDetailsViewModel>(phone.PageOf<HcvDetailsView>());
            Assert.Equal(new[] { "AASLD-IDSA", "EASL", "NIV-NVMDL" }, details.GuidelineLinks.Select(l => l.Text));
            var references = phone.Page.Descendants().OfType<DetailExpander>().Single(e => e.HeaderTitle == "References");
            references.IsExpanded = true;
            // This therapy has no references, which the expander shows as a single '-'.
            Assert.Equal(new[] { "References", "-" }, Phone.Texts(references));

            // The quality of evidence popup also redirects to the methodology, and both the tap
            // and the navigation are logged.
            await details.OpenQualityOfEvidenceInfoCommand.ExecuteAsync();
            var info = Assert.IsType<QualityOfEvidenceInfoView>(phone.Popups.Single());
            await Phone.ViewModelOf<QualityOfEvidenceInfoViewModel>(info).RedirectMethodologyCommand.ExecuteAsync();

            Assert.Empty(phone.Popups);
            phone.PageOf<MethodologyView>();
            Assert.Contains("HcvDetailsViewModel: Tapped quality of evidence info", Phone.BackendLog);
            Assert.Contains("QualityOfEvidenceInfoViewModel: Navigating to MethodologyView", Phone.BackendLog);
        }
    }
}
