/*
 * A label drawn underlined that opens its Url through Xamarin.Essentials' Launcher when tapped.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    /// <summary>
    /// A link: tapping the text opens Url in the phone's browser.
    /// </summary>
    public class ExternalLink : Label
    {
        public static readonly BindableProperty UrlProperty = BindableProperty.Create(nameof(Url), typeof(string), typeof(ExternalLink));

        public ExternalLink()
        {
            TextDecorations = TextDecorations.Underline;
            // Url is read when the tap happens, not here, so a Url set or bound after construction
            // is the one that opens.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(async () => await Launcher.OpenAsync(Url)) });
        }

        public string Url
        {
            get => (string)GetValue(UrlProperty);
            set => SetValue(UrlProperty, value);
        }
    }
}
