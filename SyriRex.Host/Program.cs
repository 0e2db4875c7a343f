// The start example: does what a phone's platform project does for the app and no more. It
// starts the app on the Headless stand-in, prints the page it shows, and ends.
using System;
using System.Linq;
using System.Threading.Tasks;
using Headless;
using Rg.Plugins.Popup.Services;
using SyriRex;
using SyriRex.Controls;
using SyriRex.Enums;
using SyriRex.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;

HeadlessPlatform.Init();
DependencyService.Register<IVersionHelper, VersionHelper>();
var app = new App(AppEnvironment.Debug);
HeadlessPlatform.Start(app);

// The first page asks the backend for its data; give the answers time to arrive.
await Task.Delay(TimeSpan.FromSeconds(2));

foreach (var page in PopupNavigation.Instance.PopupStack.Prepend(HeadlessPlatform.CurrentPage(app)))
{
    Console.WriteLine($"== {page.GetType().Name}: {(NavigationPage.GetTitleView(page) as TitleBar)?.Title}");
    foreach (var element in page.Descendants().OfType<VisualElement>().Where(IsShown))
    {
        var text = element switch
        {
            Label label => label.FormattedText?.ToString() ?? label.Text,
            Button button => $"[{button.Text}]",
            _ => null
        };
        if (!string.IsNullOrWhiteSpace(text))
            Console.WriteLine(text);
    }
}

// The phone puts the app to sleep as the example ends, which saves its properties.
await app.SendSleepAsync();

static bool IsShown(VisualElement element)
{
    for (var e = element; e != null; e = e.Parent as VisualElement)
    {
        if (!e.IsVisible)
            return false;
    }
    return true;
}

/// <summary>
/// The app's version, as a platform head reads it from the installed package.
/// </summary>
class VersionHelper : IVersionHelper
{
    public string GetAppVersion() => AppInfo.Version.ToString();
}
