// Part of the Headless stand-in for the platform part of Xamarin.Forms: the services a phone's
// platform gives Xamarin.Forms, with text measured from its length at a phone's font sizes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Headless
{
    internal class PhonePlatformServices : IPlatformServices
    {
        /// <summary>
        /// Always false here, unlike the Android platform services, which report true when called
        /// off the main thread.
        /// </summary>
        public bool IsInvokeRequired => false;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Fixed to Light here, whereas the Android platform services follow the theme the phone's
        /// system settings request.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        /// <summary>
        /// There is one thread of work here, so main-thread work runs at once.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 12,
            NamedSize.Medium => 16,
            NamedSize.Large => 20,
            NamedSize.Header => 24,
            NamedSize.Title => 22,
            NamedSize.Subtitle => 18,
            NamedSize.Caption => 12,
            _ => 14
        };

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            new System.Net.Http.HttpClient().GetStreamAsync(uri, cancellationToken);

        /// <summary>
        /// Throws here, whereas Xamarin.Forms on Android returns the app's isolated storage.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        /// <summary>
        /// Only writes the address to the console; on Android the URI is handed to the system to
        /// open.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"Launcher opens {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null, interval, interval);
        }

        public void QuitApplication() => Environment.Exit(0);

        /// <summary>
        /// Text takes half its font size in width a character and wraps at the width it is given;
        /// other views take their requested size or a thumb's width.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var width = view.WidthRequest >= 0 ? view.WidthRequest : 40;
            var height = view.HeightRequest >= 0 ? view.HeightRequest : 40;
            var (text, fontSize) = view switch
            {
                Label label => (label.FormattedText?.ToString() ?? label.Text, label.FontSize),
                Button button => (button.Text, button.FontSize),
                _ => (null, 0d)
            };
            if (text != null)
            {
                var lineWidth = text.Length * fontSize / 2;
                var lines = Math.Max(1, Math.Ceiling(lineWidth / Math.Max(1, widthConstraint)));
                width = Math.Min(lineWidth, widthConstraint);
                height = lines * fontSize * 1.4 + (view is Button ? 24 : 0);
            }
            return new SizeRequest(new Size(width, height));
        }
    }

    internal class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(HeadlessPlatform.ScreenWidth * ScalingFactor, HeadlessPlatform.ScreenHeight * ScalingFactor);

        public override Size ScaledScreenSize => new Size(HeadlessPlatform.ScreenWidth, HeadlessPlatform.ScreenHeight);

        /// <summary>
        /// Fixed at 3 here, where Android reads the display's density, so pixel sizes are always
        /// three times the 360 by 740 screen.
        /// </summary>
        public override double ScalingFactor => 3;
    }

    internal class PhoneTicker : Ticker
    {
        private Timer _timer;

        protected override void EnableTimer() =>
            _timer = new Timer(_ => SendSignals(16), null, 16, 16);

        protected override void DisableTimer() => _timer?.Dispose();
    }

    internal class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Keeps Application.Properties as text in a file, so a second start sees what the first saved.
    /// </summary>
    internal class PropertiesFile : IDeserializer
    {
        private static string FilePath => Path.Combine(
            Environment.GetEnvironmentVariable(HeadlessPlatform.PropertiesFolderSetting) ?? Path.Combine(Path.GetTempPath(), "Headless"),
            "properties.json");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(FilePath))
            {
                foreach (var property in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)))
                    properties[property.Key] = property.Value;
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // Each value is saved as its string form, so after a restart every property reads back
            // as a string, unlike Xamarin.Forms' own store, which keeps the value's type.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(properties.ToDictionary(p => p.Key, p => p.Value?.ToString())));
            return Task.CompletedTask;
        }
    }
}
