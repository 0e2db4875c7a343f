using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Backend;
using Headless;
using Microsoft.AspNetCore.Builder;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SyriRex.Enums;
using SyriRex.Interfaces;
using SyriRex.IoC;
using SyriRex.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyriRex.Tests
{
    /// <summary>
    /// The app as a phone runs it: started with new App(...) on the Headless stand-in, against the
    /// backend stand-in on a free loopback port. What the phone prints (Launcher, Email) and what the
    /// backend logs are kept for the test to read.
    /// </summary>
    public class Phone
    {
        private static readonly StringWriter _screen = new StringWriter();
        private static readonly StringWriter _backendLog = new StringWriter();
        private static readonly Lazy<string> _backendAddress = new Lazy<string>(() => StartBackend(_backendLog));

        static Phone()
        {
            Console.SetOut(TextWriter.Synchronized(_screen));
            HeadlessPlatform.Init();
            DependencyService.Register<IVersionHelper, VersionHelper>();
        }

        private Phone(App app, string propertiesFolder)
        {
            App = app;
            PropertiesFolder = propertiesFolder;
        }

        public App App { get; }

        public string PropertiesFolder { get; }

        public static string Screen => _screen.ToString();

        public static string BackendLog => _backendLog.ToString();

        public Page Page => HeadlessPlatform.CurrentPage(App);

        public IReadOnlyList<PopupPage> Popups => PopupNavigation.Instance.PopupStack;

        /// <summary>
        /// Starts the app; with an accepted disclaimer it opens on the domain choice. A properties
        /// folder from an earlier start starts the app again as it was left.
        /// </summary>
        public static async Task<Phone> Start(bool disclaimerAccepted = true, string propertiesFolder = null, string backendAddress = null)
        {
            while (PopupNavigation.Instance.PopupStack.Count > 0)
                await PopupNavigation.Instance.PopAsync();
            _screen.GetStringBuilder().Clear();
            _backendLog.GetStringBuilder().Clear();

            if (propertiesFolder == null)
            {
                propertiesFolder = Directory.CreateTempSubdirectory("syrirex-phone").FullName;
                if (disclaimerAccepted)
                    File.WriteAllText(Path.Combine(propertiesFolder, "properties.json"), "{\"AcceptedDisclaimerVersion\":\"1\"}");
            }
            Environment.SetEnvironmentVariable(HeadlessPlatform.PropertiesFolderSetting, propertiesFolder);
            Environment.SetEnvironmentVariable(AppContainer.BackendUriSetting, backendAddress ?? _backendAddress.Value);

            var app = new App(AppEnvironment.Debug);
            HeadlessPlatform.Start(app);
            var phone = new Phone(app, propertiesFolder);
            if (phone.Page.BindingContext is ChooseDomainViewModel chooser)
            {
                // The domain buttons are built from the backend's answer while the test goes on.
                await Until(() => phone.Popups.Count > 0 || chooser.Domains.Count > 0 && Shown<Button>(phone.Page).Count() == chooser.Domains.Count);
            }
            return phone;
        }

        /// <summary>
        /// Another backend stand-in, with its data changed by change or its lowest supported app
        /// version raised; returns its address.
        /// </summary>
        public static string StartBackend(Action<JsonNode> change = null, string lowestSupportedAppVersion = null)
        {
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "backend-data.json")));
            change?.Invoke(data);
            var dataFile = Path.Combine(Directory.CreateTempSubdirectory("syrirex-backend").FullName, "backend-data.json");
            File.WriteAllText(dataFile, data.ToJsonString());
            Environment.SetEnvironmentVariable(BackendApp.DataFileSetting, dataFile);
            Environment.SetEnvironmentVariable(BackendApp.LowestSupportedAppVersionSetting, lowestSupportedAppVersion);
            try
            {
                return StartBackend(_backendLog);
            }
            finally
            {
                Environment.SetEnvironmentVariable(BackendApp.DataFileSetting, null);
                Environment.SetEnvironmentVariable(BackendApp.LowestSupportedAppVersionSetting, null);
            }
        }

        private static string StartBackend(TextWriter log)
        {
            var backend = BackendApp.Create(new[] { "--urls", "http://127.0.0.1:0" }, TextWriter.Synchronized(log));
            backend.StartAsync().GetAwaiter().GetResult();
            return backend.Urls.First() + "/";
        }

        public T PageOf<T>() where T : Page => Assert.IsType<T>(Page);

        public static TViewModel ViewModelOf<TViewModel>(BindableObject view) => Assert.IsAssignableFrom<TViewModel>(view.BindingContext);

        /// <summary>
        /// Waits, up to ten seconds, until what a backend answer changes has changed.
        /// </summary>
        public static async Task Until(Func<bool> condition)
        {
            for (var waited = 0; !Holds(condition); waited += 20)
            {
                Assert.True(waited < 10000, "timed out");
                await Task.Delay(20);
            }
        }

        /// <summary>
        /// A page that the app is still changing may not hold yet.
        /// </summary>
        private static bool Holds(Func<bool> condition)
        {
            try
            {
                return condition();
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Views of type T on the page that are shown: they and every parent visible.
        /// </summary>
        public static IEnumerable<T> Shown<T>(Element root) where T : VisualElement =>
            InPageOrder(root).OfType<T>().Where(IsShown);

        private static IEnumerable<Element> InPageOrder(Element root) =>
            ((IElementController)root).LogicalChildren.SelectMany(InPageOrder).Prepend(root);

        public static bool IsShown(VisualElement element)
        {
            for (var e = element; e != null; e = e.Parent as VisualElement)
            {
                if (!e.IsVisible)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The texts of the labels and buttons shown, in page order.
        /// </summary>
        public static List<string> Texts(Element root) =>
            Shown<VisualElement>(root)
                .Select(e => e is Label label ? label.FormattedText?.ToString() ?? label.Text : (e as Button)?.Text)
                .Where(t => !string.IsNullOrEmpty(t))
                .ToList();

        public static void Tap(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);

        private class VersionHelper : IVersionHelper
        {
            public string GetAppVersion() => AppInfo.Version.ToString();
        }
    }
}
