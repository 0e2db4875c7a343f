using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Controls;
using SyriRex.Models;
using SyriRex.ViewModels;
using SyriRex.Views;
using Xamarin.Forms;
using Xunit;

namespace SyriRex.Tests
{
    public class ProfileTests
    {
        [Fact]
        public async Task AHepatitisCProfileIsFilledInAndSearched()
        {
            var phone = await Phone.Start();
            var profile = await Profiles.Open(phone, "HepatitisC");

            Assert.Equal("Patient profile Hepatitis C", profile.Title);
            var texts = Phone.Texts(phone.Page);
            // Texts before the first question are dropped so headings above it don't matter; the
            // twelve texts are six questions, each a title followed by its placeholder, "Select
            // one" for a single choice and "Select multiple" for several.
            Assert.Equal(
                new[] { "Genotype", "Select one", "Liver disease", "Select one", "Phase of infection", "Select one", "Hepatitis B", "Select one", "Risk factors", "Select multiple", "Previous treatment", "Select multiple" },
                texts.SkipWhile(t => t != "Genotype").Take(12));
            // With no answers given, search is not allowed yet.
            Assert.False(profile.SearchCommand.CanExecute(null));

            // Awaiting the select command leaves the question's popup on the stack, so Single
            // below finds exactly that one popup.
            await profile.SelectCommand.ExecuteAsync(Profiles.Question(profile, "Genotype"));
            var single = Assert.IsType<SelectView>(phone.Popups.Single());
            // The first shown label of the popup is left out; the remaining labels are the three
            // options, in order.
            Assert.Equal(new[] { "Genotype 1", "Genotype 2", "Genotype 3" }, Phone.Shown<Label>(single).Select(l => l.Text).Skip(1));
            Assert.All(Phone.Shown<Label>(single).Skip(1), l => Assert.Equal(TextAlignment.Center, l.HorizontalTextAlignment));
            // A single choice shows neither buttons nor check boxes, so an option is chosen by
            // tapping it alone.
            Assert.Empty(Phone.Shown<Button>(single));
            Assert.Empty(Phone.Shown<CheckBox>(single));
            // Selected is true while the question's popup is open and false again once it has
            // closed.
            Assert.True(Profiles.Question(profile, "Genotype").Selected);
            // Tapping the option's content view fires its first tap recognizer, and for a single
            // choice that closes the popup at once with no confirm step.
            Phone.Tap((View)single.Descendants().OfType<ContentView>().First(c => c.BindingContext is ProfileOptionItemModel o && o.Name == "Genotype 2"));
            Assert.Empty(phone.Popups);
            Assert.False(Profiles.Question(profile, "Genotype").Selected);
            Assert.Contains("Genotype 2", Phone.Texts(phone.Page));

            // Search stays off until all four single-choice questions are answered; after
            // Hepatitis B it turns on, while the multiple-choice questions are still open.
            await Profiles.Answer(phone, profile, "Liver disease", "Compensated cirrhosis");
            await Profiles.Answer(phone, profile, "Phase of infection", "Chronic");
            Assert.False(profile.SearchCommand.CanExecute(null));
            await Profiles.Answer(phone, profile, "Hepatitis B", "Negative");
            Assert.True(profile.SearchCommand.CanExecute(null));

            // Several options are tapped and then confirmed, since a multiple-choice popup stays
            // open after a tap.
            var multi = await Profiles.Answer(phone, profile, "Risk factors", "HIV coinfection", "Renal impairment");
            Assert.Equal(3, Phone.Shown<CheckBox>(multi).Count());
            Assert.Empty(Phone.Shown<Switch>(multi));
            // The answer text joins the chosen names with a comma and a space, in the order they
            // were tapped.
            Assert.Equal("HIV coinfection, Renal impairment", Profiles.Question(profile, "Risk factors").DisplayText);
            var cascade = await Profiles.Answer(phone, profile, "Previous treatment", "Interferon");
            // This question's popup shows switches instead of check boxes, two of them.
            Assert.Equal(2, Phone.Shown<Switch>(cascade).Count());
            Assert.Equal("Interferon", Profiles.Question(profile, "Previous treatment").DisplayText);

            // Searching replaces the profile page with the Hepatitis C results page.
            await profile.SearchCommand.ExecuteAsync();

            var results = phone.PageOf<HcvResultsView>();
            Assert.Contains("Pangenotypic", Phone.Texts(results));
        }

        [Fact]
        public async Task AHypertensionProfileIsFilledInAndSearched()
        {
            var phone = await Phone.Start();
            var profile = await Profiles.Open(phone, "Hypertension");

            Assert.Equal("Patient profile Hypertension", profile.Title);
            Assert.False(profile.HtnEtiologyInfoIsVisible);
            // Before any answer, no Etiology text appears after the Comorbidities question.
            Assert.DoesNotContain("Etiology", Phone.Texts(phone.Page).SkipWhile(t => t != "Comorbidities"));

            await Profiles.Answer(phone, profile, "Age", "55 or older");
            await Profiles.Answer(phone, profile, "Etiology", "Essential hypertension");
            Assert.True(profile.HtnEtiologyInfoIsVisible);
            Assert.False(profile.HtnComorbidityInfoIsVisible);
            await Profiles.Answer(phone, profile, "Comorbidities", "Diabetes", "Heart failure");
            // Opening Comorbidities again and tapping Diabetes once more unchooses it, so only
            // Heart failure is left, as the next assertion shows.
            await Profiles.Answer(phone, profile, "Comorbidities", "Diabetes");
            Assert.Equal("Heart failure", Profiles.Question(profile, "Comorbidities").DisplayText);
            Assert.True(profile.HtnComorbidityInfoIsVisible);
            var shown = Phone.Texts(phone.Page);
            // The info texts now come later in page order than the question they follow: Etiology
            // after Comorbidities, and Comorbidities after its answer Heart failure.
            Assert.Contains("Etiology", shown.SkipWhile(t => t != "Comorbidities"));
            Assert.Contains("Comorbidities", shown.SkipWhile(t => t != "Heart failure"));

            await profile.SearchCommand.ExecuteAsync();

            phone.PageOf<HtnResultsView>();
        }

        [Fact]
        public async Task ClosingAQuestionWithTheCrossKeepsItsAnswersAndSearchNeedsEverySingleChoice()
        {
            var phone = await Phone.Start();
            var profile = await Profiles.FilledHepatitisC(phone);
            Assert.True(profile.SearchCommand.CanExecute(null));

            await profile.SelectCommand.ExecuteAsync(Profiles.Question(profile, "Genotype"));
            var select = Phone.ViewModelOf<SelectViewModel>(phone.Popups.Single());
            // Unchecking every option makes Confirm unavailable, because it needs a choice.
            select.Options.ForEach(o => o.Selected = false);
            Assert.False(select.ConfirmCommand.CanExecute(null));
            // Closing with the cross drops the unchecked state: the earlier answer Genotype 1
            // stays, and search stays on.
            await select.CloseCommand.ExecuteAsync();

            Assert.Equal("Genotype 1", Profiles.Question(profile, "Genotype").DisplayText);
            Assert.True(profile.SearchCommand.CanExecute(null));
        }

        [Fact]
        public async Task AnAcuteInfectionFixesThePhaseAndSetsHepatitisBAsideUntilItIsUnchosen()
        {
            var phone = await Phone.Start();
            var profile = await Profiles.Open(phone, "HepatitisC");
            // The HBsAg positive answer shows the Hepatitis B warning, with its header text shown
            // on the page.
            await Profiles.Answer(phone, profile, "Hepatitis B", "HBsAg positive");
            Assert.True(profile.HbvWarningIsVisible);
            Assert.Contains(Phone.Shown<HbvWarningExpander>(phone.Page), e => e.HeaderText == "Warning");
            await Profiles.Answer(phone, profile, "Genotype", "Genotype 3");
            await Profiles.Answer(phone, profile, "Liver disease", "No cirrhosis");

            // Choosing this risk factor sets the phase to Acute and Hepatitis B to Not applicable,
            // disables both questions and hides the warning; search is allowed since every single
            // choice now has an answer.
            await Profiles.Answer(phone, profile, "Risk factors", "Infected less than 6 months ago");

            var phase = Profiles.Question(profile, "Phase of infection");
            var hepatitisB = Profiles.Question(profile, "Hepatitis B");
            Assert.True(profile.AcuteInfectionInfoIsVisible);
            Assert.Single(Phone.Shown<AcuteInfectionInfoExpander>(phone.Page));
            Assert.Equal("Acute", phase.DisplayText);
            Assert.False(phase.IsEnabled);
            Assert.Equal("Not applicable", hepatitisB.DisplayText);
            Assert.False(hepatitisB.IsEnabled);
            Assert.False(profile.HbvWarningIsVisible);
            Assert.False(profile.SelectCommand.CanExecute(hepatitisB));
            Assert.True(profile.SearchCommand.CanExecute(null));

            // Tapping the same risk factor again unchooses it: the phase is cleared back to Select
            // one and enabled, Hepatitis B is enabled again, and search turns off because the
            // phase is unanswered.
            await Profiles.Answer(phone, profile, "Risk factors", "Infected less than 6 months ago");

            Assert.False(profile.AcuteInfectionInfoIsVisible);
            Assert.True(phase.IsEnabled);
            Assert.Equal("Select one", phase.DisplayText);
            Assert.True(hepatitisB.IsEnabled);
            Assert.False(profile.SearchCommand.CanExecute(null));
        }
    }
}
