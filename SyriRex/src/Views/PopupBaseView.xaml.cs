/*
 * A popup page that holds two settings, a view to place in its frame and a close-button flag, in
 * bindable properties so they can be set or bound from markup or code.
 */
using SyriRex.Services;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupBaseView : PopupPage
    {
        public PopupBaseView()
        {
            // Builds the page from its compiled XAML.
            InitializeComponent ();
        }

        /// <summary>
        /// The default is null, so the frame has no content until a caller assigns a view.
        /// </summary>
        public static readonly BindableProperty FrameContentProperty = 
            BindableProperty.Create(
                nameof(FrameContent),
                typeof(View),
                typeof(PopupBaseView),
                default(View));

        public View FrameContent
        {
            // Reading through GetValue returns whatever a binding or style has set on the
            // property.
            get => (View)GetValue(FrameContentProperty);

            set => SetValue(FrameContentProperty, value);
        }

        /// <summary>
        /// The default is true, so the close-button flag stays on unless a caller sets it to false.
        /// </summary>
        public static readonly BindableProperty HasCloseButtonProperty =
            BindableProperty.Create(
                nameof(HasCloseButton),
                typeof(bool),
                typeof(PopupBaseView),
                true
                );

        public bool HasCloseButton
        {
            get => (bool)GetValue(HasCloseButtonProperty);

            set => SetValue(HasCloseButtonProperty, value);
        }
    }
}
