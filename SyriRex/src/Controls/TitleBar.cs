/*
 * A content view holding one white, vertically centred label; setting Title writes the text into
 * that label through the change handler.
 */
using Xamarin.Forms;

namespace SyriRex.Controls
{
    /// <summary>
    /// The title shown in a page's navigation bar.
    /// </summary>
    public class TitleBar : ContentView
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(
            nameof(Title), typeof(string), typeof(TitleBar),
            propertyChanged: (bindable, oldValue, newValue) => ((TitleBar)bindable)._titleLabel.Text = (string)newValue);

        /// <summary>
        /// The colour is fixed here, and no property changes it.
        /// </summary>
        private readonly Label _titleLabel = new Label { TextColor = Color.White, VerticalOptions = LayoutOptions.Center };

        public TitleBar()
        {
            Content = _titleLabel;
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }
    }
}
