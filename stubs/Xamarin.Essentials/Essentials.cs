// Stand-in for the device part of Xamarin.Essentials (the served netstandard build only throws),
// posing as an Android phone. It holds the members the app calls, with the package's signatures, since
// the app is compiled against the package and runs against this. Launcher and Email print what the
// phone would open or compose; a phone without an e-mail client (HasEmailClient false) cannot compose.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>
        /// The version the app's own assembly carries, as a phone reads it from the installed package.
        /// </summary>
        public static Version Version => Assembly.Load(new AssemblyName("SyriRex")).GetName().Version;
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        public static string Manufacturer => "Headless";

        public static string Model => "Phone";

        public static string VersionString => "11";
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _devicePlatform;

        public DevicePlatform(string devicePlatform) => _devicePlatform = devicePlatform;

        public static DevicePlatform Android { get; } = new DevicePlatform(nameof(Android));

        public static DevicePlatform iOS { get; } = new DevicePlatform(nameof(iOS));

        public static DevicePlatform UWP { get; } = new DevicePlatform(nameof(UWP));

        public bool Equals(DevicePlatform other) => _devicePlatform == other._devicePlatform;

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => _devicePlatform?.GetHashCode() ?? 0;

        public override string ToString() => _devicePlatform ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine($"Launcher opens {uri}");
            return Task.CompletedTask;
        }
    }

    public enum EmailBodyFormat
    {
        PlainText,
        Html
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public EmailBodyFormat BodyFormat { get; set; }

        public List<string> To { get; set; } = new List<string>();
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public static class Email
    {
        public static bool HasEmailClient { get; set; } = true;

        public static Task ComposeAsync(EmailMessage message)
        {
            if (!HasEmailClient)
                throw new FeatureNotSupportedException();
            Console.WriteLine($"Email composes to {string.Join(", ", message.To)}, subject \"{message.Subject}\" ({message.BodyFormat}):");
            Console.WriteLine(message.Body);
            return Task.CompletedTask;
        }
    }
}
