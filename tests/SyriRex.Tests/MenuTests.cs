/*
 * Opens the menu from whatever page is shown and checks its navigation, the about pages, the
 * links, e-mail feedback and the review. Some checks read what the phone prints when it opens a
 * link or composes an e-mail, others read the backend log. OpenMenu and Item find the menu and its
 * entries for the tests.
 */
using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Controls;
using SyriRex.ViewModels;
using SyriRex.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using MenuItem = SyriRex.Controls.MenuItem;

namespace SyriRex.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// The shown page's view model offers NavigateToMenuCommand; afterwards the shown page must
        /// be the menu view.
        /// </summary>
        private static async Task<MenuViewModel> OpenMenu(Phone phone)
        {
            await Phone.ViewModelOf<ViewModelBase>(phone.Page).NavigateToMenuCommand.ExecuteAsync();
            return Phone.ViewModelOf<MenuViewModel>(phone.PageOf<MenuView>());
        }

        /// <summary>
        /// Single fails the test unless exactly one shown item has the description among its texts.
        /// </summary>
        private static MenuItem Item(Page page, string description) =>
            Phone.Shown<MenuItem>(page).Single(i => Phone.Texts(i).Contains(description));

        [Fact]
        public async Task TheBottomBarLeadsToStartAndMenu()
        {
            var phone = await Phone.Start();
            var start = Phone.ViewModelOf<ChooseDomainViewModel>(phone.Page);
            // On the start page the start command is disabled and only 'Start' is marked in the
            // bar; in the menu the same holds for 'Menu'.
            Assert.False(start.NavigateToStartCommand.CanExecute(null));
            Assert.Equal(new[] { "Start" }, MarkedInBar(phone.Page));
            var menu = await OpenMenu(phone);
            Assert.False(menu.NavigateToMenuCommand.CanExecute(null));
            Assert.Equal(new[] { "Menu" }, MarkedInBar(phone.Page));
            var menuView = phone.Page;

            // From the app info page, going to the menu returns the same menu page with two pages
            // on the stack instead of pushing a new one.
            await menu.AppVersionTappedCommand.ExecuteAsync();
            await Phone.ViewModelOf<ViewModelBase>(phone.Page).NavigateToMenuCommand.ExecuteAsync();
            Assert.Same(menuView, phone.Page);
            Assert.Equal(2, phone.Page.Navigation.NavigationStack.Count);

            // Going to start leaves only the start page on the stack.
            await menu.NavigateToStartCommand.ExecuteAsync();
            phone.PageOf<ChooseDomainView>();
            Assert.Single(phone.Page.Navigation.NavigationStack);
        }

        /// <summary>
        /// A bar label counts as marked when its text has the app's blue color.
        /// </summary>
        private static string[] MarkedInBar(Page page) => Phone.Shown<Label>(page.Descendants().OfType<BottomBar>().Single())
            .Where(l => l.TextColor == (Color)Application.Current.Resources["SyriRexBlue"])
            .Select(l => l.Text)
            .ToArray();

        [Fact]
        public async Task TheAppVersionShowsTheVersionAndTheDatabaseUpdate()
        {
            var phone = await Phone.Start();
            var menu = await OpenMenu(phone);

            await menu.AppVersionTappedCommand.ExecuteAsync();

            var texts = Phone.Texts(phone.PageOf<AppInfoView>());
            // The version is the one the app's assembly carries.
            Assert.Contains("V 1.0.0.0", texts);
            Assert.Contains("Last update Hepatitis C: Mar 2024", texts);
            Assert.Contains("Last update Hypertension: Jun 2024", texts);
            // Opening the app info page is not logged.
            Assert.DoesNotContain("Navigating to AppInfoView", Phone.BackendLog);
        }

        [Theory]
        [InlineData("Disclaimer", typeof(DisclaimerView), "SyriRex supports clinicians")]
        [InlineData("Organisation", typeof(OrganisationView), "Universities that check the methodology")]
        [InlineData("Contact", typeof(ContactView), "Example Street 1, 1000 AA Example City")]
        [InlineData("Methodology", typeof(MethodologyView), "the stage of liver disease")]
        public async Task TheAboutPagesOpenWithTheirTextsAndAreLogged(string item, System.Type page, string text)
        {
            var phone = await Phone.Start();
            await OpenMenu(phone);

            // Execute does not return the navigation task, so Phone.Until waits first for the page
            // type and then for the log entry.
            Item(phone.Page, item).Command.Execute(null);

            await Phone.Until(() => phone.Page.GetType() == page);
            Assert.Contains(Phone.Texts(phone.Page), t => t.StartsWith(text));
            await Phone.Until(() => Phone.BackendLog.Contains($"MenuViewModel: Navigating to {page.Name}"));
        }

        [Fact]
        public async Task TheReferencesAreListedAsLinks()
        {
            var phone = await Phone.Start();
            var menu = await OpenMenu(phone);

            await menu.ReferencesTappedCommand.ExecuteAsync();

            var links = Phone.Shown<ExternalLink>(phone.PageOf<ReferencesView>()).ToList();
            // Tapping a reference link makes the phone print the address it opens, which the test
            // finds in Phone.Screen.
            Assert.Equal(7, links.Count);
            Assert.Equal("Feld JJ, N Engl J Med, Dec 2015", links[0].Text);
            Phone.Tap(links[0]);
            Assert.Contains("Launcher opens https://journals.example/hcv-sof-vel", Phone.Screen);
            // Unlike the about pages, the references page is not logged.
            Assert.DoesNotContain("Navigating to ReferencesView", Phone.BackendLog);
        }

        [Fact]
        public async Task TheLinksOpenTheirAddresses()
        {
            var phone = await Phone.Start();
            var menu = await OpenMenu(phone);
            // The menu page has one link and the contact page two, the organisation page is tapped
            // at its first link and the methodology page at its video, so five addresses are
            // opened in this order.
            Phone.Tap(Phone.Shown<ExternalLink>(phone.Page).Single());

            await menu.ContactTappedCommand.ExecuteAsync();
            foreach (var link in Phone.Shown<ExternalLink>(phone.Page))
                Phone.Tap(link);
            await Phone.ViewModelOf<ViewModelBase>(phone.Page).NavigateToMenuCommand.ExecuteAsync();
            await menu.OrganisationTappedCommand.ExecuteAsync();
            Phone.Tap(Phone.Shown<ExternalLink>(phone.Page).First());
            await Phone.ViewModelOf<ViewModelBase>(phone.Page).NavigateToMenuCommand.ExecuteAsync();
            await menu.MethodologyTappedCommand.ExecuteAsync();
            Phone.Tap(Phone.Shown<VideoFrame>(phone.Page).Single());

            Assert.Equal(
                new[] { "https://www.company.example/privacy", "https://www.company.example", "https://www.linkedin.com/company/example-company/", "https://project-site.example/team/", "https://www.youtube.com/watch?v=CJ8f5EKaOnE" },
                Phone.Screen.Split('\n').Where(l => l.StartsWith("Launcher opens ")).Select(l => l.Substring(15).Trim()));
        }

        [Fact]
        public async Task FeedbackComposesAnEmailToTheContactAddress()
        {
            var phone = await Phone.Start();
            await OpenMenu(phone);

            // The command is cast to IAsyncCommand so the test can await the compose before
            // reading the screen.
            await ((IAsyncCommand)Item(phone.Page, "Send e-mail").Command).ExecuteAsync();

            Assert.Contains("Email composes to contact@clinic-app.example, subject \"Feedback SyriRex app\" (PlainText):", Phone.Screen);
            Assert.Contains($"AppID: {App.AppID}\nModel: Headless Phone\nApp: V 1.0.0.0\nAndroid: 11\n", Phone.Screen);

            await Phone.ViewModelOf<MenuViewModel>(phone.Page).ContactTappedCommand.ExecuteAsync();
            // The contact page's e-mail item composes to the same address with an empty subject
            // and an empty body.
            await ((IAsyncCommand)Phone.Shown<OpenEmailMenuItem>(phone.Page).Single().Command).ExecuteAsync();

            Assert.EndsWith("Email composes to contact@clinic-app.example, subject \"\" (PlainText):\n\n", Phone.Screen);

            // Without an e-mail client, ComposeAsync throws FeatureNotSupportedException, and the
            // test passes only if the command keeps it from escaping. The flag is static, so the
            // finally block restores it for other tests.
            Email.HasEmailClient = false;
            try
            {
                await ((IAsyncCommand)Phone.Shown<OpenEmailMenuItem>(phone.Page).Single().Command).ExecuteAsync();
            }
            finally
            {
                Email.HasEmailClient = true;
            }
        }

        [Fact]
        public async Task AReviewOpensThePlayStoreAndIsLogged()
        {
            var phone = await Phone.Start();
            var menu = await OpenMenu(phone);

            // The review opens the store link through the launcher and is logged.
            await menu.WriteReviewTappedCommand.ExecuteAsync();

            Assert.Contains($"Launcher opens {AppConstants.PlayStoreLink}", Phone.Screen);
            Assert.Contains("MenuViewModel: Write review tapped", Phone.BackendLog);
        }
    }
}
