/*
 * Steps of the profile job, shared by the tests: open a domain's profile once the backend has sent
 * the domains, find a question by its name, and answer it through its popup. Two helpers fill in
 * whole Hepatitis C or Hypertension profiles with fixed answers. Every step is awaited, so a
 * caller's next step sees the page and popups as the step left them.
 */
using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Models;
using SyriRex.ViewModels;
using SyriRex.Views;
using Xunit;

namespace SyriRex.Tests
{
    /// <summary>
    /// The steps of the profile job, as a person takes them: choose a domain, open a question, tap
    /// its options, confirm, search.
    /// </summary>
    internal static class Profiles
    {
        /// <summary>
        /// Waits for the domain list, because the backend's answer arrives after start, then runs
        /// the domain command with the domain whose key matches, and checks that the profile page
        /// opened.
        /// </summary>
        public static async Task<PatientProfileViewModel> Open(Phone phone, string domainName)
        {
            var chooser = Phone.ViewModelOf<ChooseDomainViewModel>(phone.Page);
            await Phone.Until(() => chooser.Domains.Count > 0);
            await chooser.SelectDomainCommand.ExecuteAsync(chooser.Domains.Single(d => d.DomainNameKey == domainName));
            return Phone.ViewModelOf<PatientProfileViewModel>(phone.PageOf<PatientProfileView>());
        }

        /// <summary>
        /// Single fails the test if no question, or more than one, has the name.
        /// </summary>
        public static ProfileOptionModel Question(PatientProfileViewModel profile, string name) =>
            profile.ProfileOptions.Single(o => o.Name == name);

        /// <summary>
        /// Opens the question's popup and taps the options; a single choice confirms on its tap,
        /// the others with Ready.
        /// </summary>
        public static async Task<SelectView> Answer(Phone phone, PatientProfileViewModel profile, string question, params string[] options)
        {
            await profile.SelectCommand.ExecuteAsync(Question(profile, question));
            // The newest popup on the stack is the one just opened.
            var popup = Assert.IsType<SelectView>(phone.Popups.Last());
            var select = Phone.ViewModelOf<SelectViewModel>(popup);
            // The command is cast to its async type so each tap can be awaited before the next.
            foreach (var option in options)
                await ((IAsyncCommand<ProfileOptionItemModel>)select.OptionTappedCommand).ExecuteAsync(select.Options.Single(o => o.Name == option));
            // Only a popup still open is confirmed: a single choice has already closed on its tap,
            // while a multiple choice waits for Ready.
            if (phone.Popups.Contains(popup))
                await select.ConfirmCommand.ExecuteAsync();
            // Either way the popup must be gone, or the test fails here.
            Assert.DoesNotContain(popup, phone.Popups);
            return popup;
        }

        /// <summary>
        /// Answers the four single-choice questions, which is enough to allow search; risk factors
        /// are answered only when some are given.
        /// </summary>
        public static async Task<PatientProfileViewModel> FilledHepatitisC(Phone phone, string liverDisease = "No cirrhosis", params string[] riskFactors)
        {
            var profile = await Open(phone, "HepatitisC");
            await Answer(phone, profile, "Genotype", "Genotype 1");
            await Answer(phone, profile, "Liver disease", liverDisease);
            await Answer(phone, profile, "Phase of infection", "Chronic");
            await Answer(phone, profile, "Hepatitis B", "Negative");
            if (riskFactors.Length > 0)
                await Answer(phone, profile, "Risk factors", riskFactors);
            return profile;
        }

        public static async Task<PatientProfileViewModel> FilledHypertension(Phone phone, string etiology = "Essential hypertension")
        {
            var profile = await Open(phone, "Hypertension");
            await Answer(phone, profile, "Age", "55 or older");
            await Answer(phone, profile, "Etiology", etiology);
            return profile;
        }
    }
}
