/*
 * Sets up the app at launch: it registers dependencies using the environment, a per-install ID and
 * the app version. It then opens a navigation stack on the domain chooser if a disclaimer version
 * above zero was accepted, or on the disclaimer page otherwise.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using SyriRex.Enums;
using SyriRex.Interfaces;
using SyriRex.IoC;
using SyriRex.ViewModels;
using SyriRex.Views;

namespace SyriRex
{
    public partial class App : Application
    {
        private const string AppIDKey = "AppID";
        public static string AppID
        {
            get
            {
                // Created once as a dashless 32-hex-digit GUID and kept in Current.Properties, so
                // later reads return the same value.
                if (!Current.Properties.ContainsKey(AppIDKey))
                {
                    Current.Properties.Add(AppIDKey, Guid.NewGuid().ToString("N"));
                }

                return (string)Current.Properties[AppIDKey];
            }
        }

        public App(AppEnvironment environment)
        {
            var appVersion = AppInfo.Version.ToString();

            // Must run before the Resolve call below, which needs these registrations.
            AppContainer.RegisterDependencies(environment, AppID, appVersion);

            InitializeComponent();

            var initialPage = AppContainer.Resolve<IApplicationProperties>().AcceptedDisclaimerVersion > 0
                ? (Page)new ChooseDomainView()
                : new DisclaimerWallView();

            MainPage = new NavigationPage(initialPage);

            (initialPage.BindingContext as ViewModelBase)?.OnNavigated(true);
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
