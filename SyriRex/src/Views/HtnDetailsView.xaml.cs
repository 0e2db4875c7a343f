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
            BindableLayout.SetItemTemplate(GuidelineLinks, CreateExternalLinkTemplate());
        }

        private void ExpandAll_Tapped(object sender, EventArgs e) {
            var layout = (StackLayout)this.StackLayout;
            // The snapshot keeps the loop valid even if expanding changes the layout's children.
            var children = layout.Children.ToList();
            foreach (var child in children) {
                // Only direct Expander children open; expanders nested inside other layouts stay
                // as they are.
                if(child is Expander expander && expander != null) {
                    expander.IsExpanded = true;
                }
            }
        }
    }
}
