/*
 * Turns the toolkit Expander into a notification panel whose images and colours follow its Type.
 * Type, HeaderText and ExpandedContent are bindable properties. The image names and colours are
 * plain getters that switch on Type and have no backing store. Setting Type therefore raises
 * change notifications for each of those getters so that anything bound to them reads the new
 * values.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    public partial class NotificationExpander : Expander
    {
        public static readonly BindableProperty ExpandedContentProperty = BindableProperty.Create(
           nameof(ExpandedContent),
           typeof(View),
           typeof(NotificationExpander),
           null,
           BindingMode.OneWay);

        /// <summary>
        /// Unlike the other two bindable properties, this one registers a change callback, because
        /// five computed getters depend on its value.
        /// </summary>
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(
           nameof(Type),
           typeof(Enums.NotificationExpanderType),
           typeof(NotificationExpander),
           null,
           BindingMode.OneWay, propertyChanged: TypeChanged);

        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(
           nameof(HeaderText),
           typeof(string),
           typeof(NotificationExpander),
           null,
           BindingMode.OneWay);

        /// <summary>
        /// Registered only on TypeProperty of this class, so the bindable passed in is the
        /// NotificationExpander whose Type changed.
        /// </summary>
        private static void TypeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NotificationExpander).TypeChanged();
        }

        /// <summary>
        /// Any new getter that depends on Type must be added to this list. Otherwise its binding
        /// keeps the value read before the change.
        /// </summary>
        private void TypeChanged()
        {
            // HeaderText and ExpandedContent are left out because SetValue already notifies for
            // bindable properties.
            OnPropertyChanged(nameof(ExpandImage));
            OnPropertyChanged(nameof(IconImage));
            OnPropertyChanged(nameof(CollapseImage));
            OnPropertyChanged(nameof(BorderColor));
            OnPropertyChanged(nameof(BackgroundColor));
        }

        public NotificationExpander()
        {
            // Must stay the first call in the constructor, since it loads the XAML part that
            // defines this control's layout.
            InitializeComponent();
        }

        public Enums.NotificationExpanderType Type
        {
            get => (Enums.NotificationExpanderType)GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }

        /// <summary>
        /// Warning and Information each return their own file name, and every other Type value
        /// falls to the default branch.
        /// </summary>
        public string ExpandImage
        {
            get
            {
                switch (Type)
                {
                    case Enums.NotificationExpanderType.Warning:
                        return "ExpandYellow.png";
                    case Enums.NotificationExpanderType.Information:
                        return "ExpandDown.png";
                    default:
                        return $"NotificationType {Type} not implemented";
                }
            }
        }

        public string IconImage
        {
            get
            {
                switch (Type)
                {
                    case Enums.NotificationExpanderType.Warning:
                        return "Warning.png";
                    case Enums.NotificationExpanderType.Information:
                        return "Info.png";
                    default:
                        return $"NotificationType {Type} not implemented";
                }
            }
        }

        /// <summary>
        /// Warning returns the same file as ExpandImage, so the Warning image does not change
        /// between states. Information uses a different file for each state: Expand.png here and
        /// ExpandDown.png in ExpandImage.
        /// </summary>
        public string CollapseImage
        {
            get
            {
                switch (Type)
                {
                    case Enums.NotificationExpanderType.Warning:
                        return "ExpandYellow.png";
                    case Enums.NotificationExpanderType.Information:
                        return "Expand.png";
                    default:
                        return $"NotificationType {Type} not implemented";
                }
            }
        }

        /// <summary>
        /// Warning builds its colour from fixed RGB bytes, while Information reads a shared
        /// application resource.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                switch (Type)
                {
                    case Enums.NotificationExpanderType.Warning:
                        return Color.FromRgb(252, 193, 75);
                    case Enums.NotificationExpanderType.Information:
                        // Needs Application.Current with a "SyriRexBlue" colour resource.
                        // A missing key throws when the header binds.
                        return (Color)Application.Current.Resources["SyriRexBlue"];
                    default:
                        // Any Type other than Warning or Information gets a black border.
                        return Color.Black;
                }
            }
        }

        /// <summary>
        /// Pairs with BorderColor: each Type gets a lighter fill than its border, and other values
        /// fall back to black.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                switch (Type)
                {
                    case Enums.NotificationExpanderType.Warning:
                        return Color.FromRgb(254, 245, 227);
                    case Enums.NotificationExpanderType.Information:
                        return Color.FromRgb(224, 240, 239);
                    default:
                        return Color.Black;
                }
            }
        }

        /// <summary>
        /// Holds the view supplied by the user of the control, separate from the toolkit Expander's
        /// own Content property.
        /// </summary>
        public View ExpandedContent
        {
            get => (View)GetValue(ExpandedContentProperty);
            set => SetValue(ExpandedContentProperty, value);
        }
    }
}
