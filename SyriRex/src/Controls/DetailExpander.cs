using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls {
    public partial class DetailExpander : global::Xamarin.CommunityToolkit.UI.Views.Expander {

        /// <summary>
        /// Defaults to null, so the header label stays blank until a title is set. The XAML label
        /// reads this property through the root's x:Name reference.
        /// </summary>
        public static readonly global::Xamarin.Forms.BindableProperty HeaderTitleProperty = global::Xamarin.Forms.BindableProperty.Create(nameof(HeaderTitle), typeof(string), typeof(global::SyriRex.Controls.DetailExpander), null, global::Xamarin.Forms.BindingMode.OneWay);
        
        public DetailExpander() => this.InitializeComponent();

        public string HeaderTitle {
            get {
                return ((string)(this.GetValue(global::SyriRex.Controls.DetailExpander.HeaderTitleProperty)));
            }
            set {
                this.SetValue(global::SyriRex.Controls.DetailExpander.HeaderTitleProperty, value);
            }
        }
    }
}
