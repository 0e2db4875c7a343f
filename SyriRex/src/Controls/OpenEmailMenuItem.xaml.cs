/*
 * Works as a menu item that opens the device's mail composer with a plain-text draft to one fixed
 * recipient. The draft uses the bound Subject. When PrefillBody is true, the body is prefilled
 * with the app ID, the device model, the app version and the OS version. The constructor points
 * the inherited Command at the async handler. After the compose attempt the handler runs the bound
 * PostEmailTappedCommand, passing the menu item itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    public partial class OpenEmailMenuItem : MenuItem
    {
        public static readonly BindableProperty PrefillBodyProperty = BindableProperty.Create(
            nameof(PrefillBody), typeof(bool), typeof(MenuItem), defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty PostEmailTappedCommandProperty = BindableProperty.Create(
            nameof(PostEmailTappedCommand), typeof(ICommand), typeof(MenuItem), defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty SubjectProperty = BindableProperty.Create(
            nameof(Subject), typeof(string), typeof(MenuItem), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// When false, the draft body is left empty so the user starts with a blank message.
        /// </summary>
        public bool PrefillBody
        {
            get => (bool) GetValue(PrefillBodyProperty);
            set => SetValue(PrefillBodyProperty, value);
        }

        public ICommand PostEmailTappedCommand
        {
            get => (ICommand) GetValue(PostEmailTappedCommandProperty);
            set => SetValue(PostEmailTappedCommandProperty, value);
        }

        public string Subject
        {
            get => (string) GetValue(SubjectProperty);
            set => SetValue(SubjectProperty, value);
        }

        public OpenEmailMenuItem()
        {
            InitializeComponent();

            // The inherited MenuItem Command is replaced here, so a Command set from XAML or a
            // binding overrides the e-mail behaviour.
            Command = new AsyncCommand(OpenEmailTapped);
        }

        private async System.Threading.Tasks.Task OpenEmailTapped()
        {
            try
            {
                // A null Subject becomes an empty subject line.
                string subject = Subject ?? string.Empty;

                // On UWP the platform line reads "Windows: <version>" instead of the platform
                // name. The block ends with a blank line so the user's text starts below it.
                string body =
                    $"{(PrefillBody ? $"AppID: {App.AppID}" + $"\nModel: {DeviceInfo.Manufacturer} {DeviceInfo.Model}" + $"\nApp: V {DependencyService.Get<IVersionHelper>().GetAppVersion()}" + $"\n{(DeviceInfo.Platform == DevicePlatform.UWP ? "Windows" : $"{DeviceInfo.Platform}")}: {DeviceInfo.VersionString}\n\n" : string.Empty)}";
                string to = "contact@clinic-app.example";

                await Email.ComposeAsync(new EmailMessage
                {
                    To = new List<string> {to},
                    Subject = subject,
                    Body = body,
                    BodyFormat = EmailBodyFormat.PlainText
                });
            }
            catch (FeatureNotSupportedException)
            {
                // No e-mail client on this device: there is nothing to compose the draft in.
            }
            finally
            {
                // In finally, so the follow-up command runs even when composing fails.
                PostEmailTappedCommand?.Execute(this);
            }
        }
    }
}
