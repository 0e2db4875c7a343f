/*
 * Code-behind for a details page that sets the link list's item template and lets a tap expand
 * each Expander placed directly in StackLayout.
 */
using System;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HtnDetailsView : ContentPage {
        public HtnDetailsView() {
            InitializeComponent();
            // GuidelineLinks is only set once InitializeComponent has loaded the XAML.
            BindableLayout.SetItemTemplate(GuidelineLinks, CreateExternalLinkTemplate());
        }

        private void ExpandAll_Tapped(object sender, EventArgs e) {
            foreach (var child in StackLayout.Children.ToList()) {
                // Only direct children are checked, so Expanders nested deeper stay closed.
                if(child is Expander expander) {
                    expander.IsExpanded = true;
                }
            }
        }
    }
}
