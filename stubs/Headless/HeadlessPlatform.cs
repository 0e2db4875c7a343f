// Stand-in for the platform part of Xamarin.Forms (no package that renders it is served here),
// posing as an Android phone: it sets Device.PlatformServices, keeps Application.Properties in a file,
// runs main-thread work at once, lays the current page out at a phone's screen size and answers the
// scroll requests a renderer would.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Headless
{
    public static class HeadlessPlatform
    {
        public const double ScreenWidth = 360;
        public const double ScreenHeight = 740;

        /// <summary>
        /// Names the folder of the properties file; unset, a folder in the temporary directory.
        /// </summary>
        public const string PropertiesFolderSetting = "HEADLESS_PROPERTIES_DIR";

        private static readonly HashSet<ScrollView> _scrollViews = new HashSet<ScrollView>();

        public static void Init()
        {
            Device.Info = new PhoneDeviceInfo();
            Device.PlatformServices = new PhonePlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesFile>();
        }

        /// <summary>
        /// Does what a phone does once the app runs: shows its main page, and lays out every page it
        /// navigates to.
        /// </summary>
        public static void Start(Application application)
        {
            application.DescendantAdded += (sender, e) => Watch(e.Element);
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Show(application);
            };
            Show(application);
            application.SendStart();
        }

        public static Page CurrentPage(Application application) =>
            (application.MainPage as NavigationPage)?.CurrentPage ?? application.MainPage;

        private static void Show(Application application)
        {
            if (application.MainPage is NavigationPage navigationPage)
            {
                navigationPage.Pushed -= LayOutCurrentPage;
                navigationPage.Pushed += LayOutCurrentPage;
                navigationPage.Popped -= LayOutCurrentPage;
                navigationPage.Popped += LayOutCurrentPage;
                navigationPage.PoppedToRoot -= LayOutCurrentPage;
                navigationPage.PoppedToRoot += LayOutCurrentPage;
            }
            Watch(application.MainPage);
            LayOut(CurrentPage(application));
        }

        private static void LayOutCurrentPage(object sender, NavigationEventArgs e) => LayOut(((NavigationPage)sender).CurrentPage);

        private static void LayOut(Page page)
        {
            if (page == null)
                return;
            page.Layout(new Rectangle(0, 0, ScreenWidth, ScreenHeight));
            page.ForceLayout();
        }

        /// <summary>
        /// Gives the views the platform's part, as a renderer does: they can be measured, and their
        /// scroll requests are answered.
        /// </summary>
        private static void Watch(Element element)
        {
            if (element == null)
                return;
            foreach (var view in Enumerable.Prepend(element.Descendants(), element).OfType<VisualElement>())
            {
                view.IsPlatformEnabled = true;
                if (view is ScrollView scrollView && _scrollViews.Add(scrollView))
                    scrollView.ScrollToRequested += Scroll;
            }
        }

        private static void Scroll(object sender, ScrollToRequestedEventArgs e)
        {
            var scrollView = (ScrollView)sender;
            var y = e.ScrollY;
            if (e.Mode == ScrollToMode.Element && e.Element is VisualElement target)
            {
                y = 0;
                for (var element = target; element != null && element != scrollView; element = element.Parent as VisualElement)
                    y += element.Y;
                if (e.Position == ScrollToPosition.End)
                    y += target.Height - scrollView.Height;
                else if (e.Position == ScrollToPosition.Center)
                    y += (target.Height - scrollView.Height) / 2;
            }
            y = Math.Max(0, Math.Min(y, scrollView.ContentSize.Height - scrollView.Height));
            scrollView.SetScrolledPosition(scrollView.ScrollX, y);
            scrollView.SendScrollFinished();
        }
    }
}
