// Stand-in for the Expander of the Xamarin.CommunityToolkit package (not served by any registry
// here), written from the app's callers: a header that toggles IsExpanded when tapped, and a content
// shown only while expanded.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty(nameof(Content))]
    public class Expander : ContentView
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(
            nameof(Header), typeof(View), typeof(Expander),
            propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable)._header.Content = (View)newValue);

        public static new readonly BindableProperty ContentProperty = BindableProperty.Create(
            nameof(Content), typeof(View), typeof(Expander),
            propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable)._content.Content = (View)newValue);

        /// <summary>
        /// The content shows or hides at once when IsExpanded changes, whereas the toolkit's
        /// Expander animates it open and shut.
        /// </summary>
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(
            nameof(IsExpanded), typeof(bool), typeof(Expander), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((Expander)bindable)._content.IsVisible = (bool)newValue);

        private readonly ContentView _header = new ContentView();
        private readonly ContentView _content = new ContentView { IsVisible = false };

        public Expander()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => IsExpanded = !IsExpanded;
            _header.GestureRecognizers.Add(tap);
            base.Content = new StackLayout { Spacing = 0, Children = { _header, _content } };
        }

        public View Header
        {
            get => (View)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public new View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }
    }
}
