/*
 * A two-column grid with 10 units of padding above and below: a fixed 40-unit column holds the
 * icon image and a star column holds the description view. Icon and DescriptionContent copy their
 * new values into those child views on change. The whole row carries one tap recognizer, whose
 * Command is bound to the row's own Command property.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    /// <summary>
    /// A row of the menu: an icon, a description, and a command run when the row is tapped.
    /// </summary>
    public class MenuItem : Grid
    {
        public static readonly BindableProperty IconProperty = BindableProperty.Create(
            nameof(Icon), typeof(ImageSource), typeof(MenuItem),
            propertyChanged: (bindable, oldValue, newValue) => ((MenuItem)bindable)._icon.Source = (ImageSource)newValue);

        public static readonly BindableProperty DescriptionContentProperty = BindableProperty.Create(
            nameof(DescriptionContent), typeof(View), typeof(MenuItem),
            propertyChanged: (bindable, oldValue, newValue) => ((MenuItem)bindable)._description.Content = (View)newValue);

        /// <summary>
        /// There is no change handler here; the binding in the constructor carries Command to the
        /// recognizer.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MenuItem));

        /// <summary>
        /// The icon is 24 by 23 units and centred vertically inside the 40-unit column, which
        /// leaves a gap before the text.
        /// </summary>
        private readonly Image _icon = new Image { HeightRequest = 23, WidthRequest = 24, VerticalOptions = LayoutOptions.Center };
        private readonly ContentView _description = new ContentView { VerticalOptions = LayoutOptions.Center };

        public MenuItem()
        {
            Padding = new Thickness(0, 10);
            ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            Children.Add(_icon, 0, 0);
            Children.Add(_description, 1, 0);

            var tap = new TapGestureRecognizer();
            // This is bound instead of assigned because Command is set after the constructor runs;
            // a plain assignment here would keep the null value.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
            GestureRecognizers.Add(tap);
        }

        public ImageSource Icon
        {
            get => (ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public View DescriptionContent
        {
            get => (View)GetValue(DescriptionContentProperty);
            set => SetValue(DescriptionContentProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
    }
}
