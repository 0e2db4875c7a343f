using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using SyriRex.ViewModels;
using SyriRex.Views;
using Xamarin.Forms;
using Xunit;

namespace SyriRex.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task FirstStartShowsTheDisclaimerUntilItIsReadAndAccepted()
        {
            // No properties file is written, so the app opens on the disclaimer wall.
            var phone = await Phone.Start(disclaimerAccepted: false);

            var wall = phone.PageOf<DisclaimerWallView>();
            var acceptButton = wall.FindByName<Button>("AcceptButton");
            var scrollIndicator = wall.FindByName<Image>("ScrollIndicator");
            Assert.False(acceptButton.IsVisible);
            Assert.True(scrollIndicator.IsVisible);
            // Each tap on the indicator moves the text further; the cap of 20 taps makes a button
            // that never appears fail below instead of looping forever.
            for (var taps = 0; !acceptButton.IsVisible && taps < 20; taps++)
                Phone.Tap(scrollIndicator);
            Assert.True(acceptButton.IsVisible);
            Assert.False(scrollIndicator.IsVisible);
            Assert.Empty(phone.Popups);

            await Phone.ViewModelOf<DisclaimerWallViewModel>(wall).AcceptCommand.ExecuteAsync();

            // Accepting stores the disclaimer version in the properties file and is logged by the
            // backend.
            Assert.Contains("\"AcceptedDisclaimerVersion\":\"1\"", File.ReadAllText(Path.Combine(phone.PropertiesFolder, "properties.json")));
            Assert.Contains("DisclaimerWallViewModel: Accepted disclaimer", Phone.BackendLog);
            var chooseDomainView = phone.PageOf<ChooseDomainView>();
            await Phone.Until(() => Phone.ViewModelOf<ChooseDomainViewModel>(chooseDomainView).Domains.Count == 2);
        }

        [Fact]
        public async Task ASecondStartWithTheSamePropertiesOpensTheDomainChoice()
        {
            var first = await Phone.Start(disclaimerAccepted: false);
            // The app ID is read after the first start and has to be the same after the second
            // start with the same properties folder.
            var appId = App.AppID;
            await Phone.ViewModelOf<DisclaimerWallViewModel>(first.Page).AcceptCommand.ExecuteAsync();

            var second = await Phone.Start(propertiesFolder: first.PropertiesFolder);

            second.PageOf<ChooseDomainView>();
            Assert.Equal(appId, App.AppID);
        }

        [Fact]
        public async Task TheDomainChoiceOpensTheProfileOfTheChosenDomain()
        {
            var phone = await Phone.Start();
            var viewModel = Phone.ViewModelOf<ChooseDomainViewModel>(phone.Page);
            await Phone.Until(() => viewModel.Domains.Count == 2);

            var buttons = Phone.Shown<Button>(phone.Page).ToList();
            Assert.Equal(new[] { "Hepatitis C", "Hypertension" }, buttons.Select(b => b.Text));
            Assert.All(buttons, b => Assert.True(b.IsEnabled));
            Assert.DoesNotContain("Hypertension will be available in a coming release.", Phone.Texts(phone.Page));

            // The button's command is run directly; navigation ends later, so the test waits first
            // for the page and then for its questions.
            buttons[1].Command.Execute(buttons[1].CommandParameter);
            await Phone.Until(() => phone.Page is PatientProfileView);
            await Phone.Until(() => Phone.ViewModelOf<PatientProfileViewModel>(phone.Page).ProfileOptions != null);
            Assert.Equal("Patient profile Hypertension", Phone.ViewModelOf<PatientProfileViewModel>(phone.Page).Title);
        }

        [Fact]
        public async Task ADisabledDomainCannotBeChosenAndIsAnnounced()
        {
            // The second domain in the backend data is set to disabled before that backend starts.
            var backend = Phone.StartBackend(data => data["domains"][1]["isEnabled"] = false);
            var phone = await Phone.Start(backendAddress: backend);
            var viewModel = Phone.ViewModelOf<ChooseDomainViewModel>(phone.Page);
            await Phone.Until(() => viewModel.HtnIsNotEnabled);

            var buttons = Phone.Shown<Button>(phone.Page).ToList();
            Assert.True(buttons[0].IsEnabled);
            Assert.False(buttons[1].IsEnabled);
            Assert.False(viewModel.SelectDomainCommand.CanExecute(viewModel.Domains[1]));
            Assert.Contains("Hypertension will be available in a coming release.", Phone.Texts(phone.Page));
        }

        [Fact]
        public async Task AnUnsupportedVersionIsSentToTheStore()
        {
            var backend = Phone.StartBackend(lowestSupportedAppVersion: "99.0");

            // The popup appears even over the disclaimer wall, on a start with no accepted
            // disclaimer.
            var wall = await Phone.Start(disclaimerAccepted: false, backendAddress: backend);
            await Phone.Until(() => wall.Popups.Count == 1);
            Assert.IsType<VersionNotSupportedView>(wall.Popups[0]);

            var phone = await Phone.Start(backendAddress: backend);
            await Phone.Until(() => phone.Popups.Count == 1);
            var popup = Assert.IsType<VersionNotSupportedView>(phone.Popups[0]);
            // With the version refused, no domains are loaded.
            Assert.Empty(Phone.ViewModelOf<ChooseDomainViewModel>(phone.Page).Domains);
            Assert.Contains("This version of the app is no longer supported. Please update it.", Phone.Texts(popup));

            // The popup's only button sends the phone to the store, which shows up as Launcher
            // output in the captured screen text.
            await ((IAsyncCommand)Phone.Shown<Button>(popup).Single().Command).ExecuteAsync();

            Assert.Contains($"Launcher opens {AppConstants.PlayStoreLink}", Phone.Screen);
        }
    }
}
