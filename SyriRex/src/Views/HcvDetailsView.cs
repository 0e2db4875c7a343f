/*
 * Page code-behind whose tap handler opens each Expander sitting directly in the layout named
 * StackLayout.
 */
using System;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SyriRex.Views
{
    public partial class HcvDetailsView : ContentPage
    {
        public HcvDetailsView()
        {
            // Loads the XAML, which sets the StackLayout field the handler reads.
            InitializeComponent();
        }

        private void ExpandAll_Tapped(object sender, EventArgs e)
        {
            foreach (var child in StackLayout.Children.ToList())
            {
                // Only direct children are checked, so nested Expanders stay as they are.
                if (child is Expander expander)
                {
                    expander.IsExpanded = true;
                }
            }
        }
    }
}
