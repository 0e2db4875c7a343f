/*
 * Expander subclass that exposes a bindable HeaderTitle string for its header text.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls {
    public partial class DetailExpander : Expander {

        /// <summary>
        /// Defaults to null and binds one way by default, so values flow from the source into the
        /// control.
        /// </summary>
        public static readonly BindableProperty HeaderTitleProperty = BindableProperty.Create(nameof(HeaderTitle), typeof(string), typeof(DetailExpander), null, BindingMode.OneWay);
        
        /// <summary>
        /// Loads the XAML markup paired with this partial class.
        /// </summary>
        public DetailExpander() => this.InitializeComponent();

        public string HeaderTitle {
            get {
                return (string)GetValue(HeaderTitleProperty);
            }
            set {
                SetValue(HeaderTitleProperty, value);
            }
        }
    }
}
