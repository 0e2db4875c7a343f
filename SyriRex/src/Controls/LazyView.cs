/*
 * Puts off assigning LazyContent to Content. Each of the three properties calls LoadContent on
 * change, and LoadContent shows LazyContent when CheckOffScreen is off or WasEverOnScreen is on,
 * so the properties can be set in any order. WasEverOnScreen has to be set from outside.
 */
using Xamarin.Forms;

namespace SyriRex.Controls
{
    /// <summary>
    /// Shows LazyContent at once, or, with CheckOffScreen, only once WasEverOnScreen has been set, so a
    /// long list builds the cards it shows first.
    /// </summary>
    public class LazyView : ContentView
    {
        public static readonly BindableProperty LazyContentProperty = BindableProperty.Create(
            nameof(LazyContent), typeof(View), typeof(LazyView), propertyChanged: LoadContent);

        public static readonly BindableProperty CheckOffScreenProperty = BindableProperty.Create(
            nameof(CheckOffScreen), typeof(bool), typeof(LazyView), false, propertyChanged: LoadContent);

        public static readonly BindableProperty WasEverOnScreenProperty = BindableProperty.Create(
            nameof(WasEverOnScreen), typeof(bool), typeof(LazyView), false, propertyChanged: LoadContent);

        public View LazyContent
        {
            get => (View)GetValue(LazyContentProperty);
            set => SetValue(LazyContentProperty, value);
        }

        public bool CheckOffScreen
        {
            get => (bool)GetValue(CheckOffScreenProperty);
            set => SetValue(CheckOffScreenProperty, value);
        }

        public bool WasEverOnScreen
        {
            get => (bool)GetValue(WasEverOnScreenProperty);
            set => SetValue(WasEverOnScreenProperty, value);
        }

        private static void LoadContent(BindableObject bindable, object oldValue, object newValue)
        {
            var lazyView = (LazyView)bindable;
            // For example, with CheckOffScreen true and LazyContent set, Content stays empty.
            // Setting WasEverOnScreen to true later passes the test and shows it. Setting
            // WasEverOnScreen back to false leaves Content as it is, since nothing here removes
            // it.
            if (!lazyView.CheckOffScreen || lazyView.WasEverOnScreen)
            {
                lazyView.Content = lazyView.LazyContent;
            }
        }
    }
}
