/*
 * Builds each ExpanderGrid item view through CreateRegimeResultView, then resizes those views when
 * the duration changes and collapses them when the blood pressure control type changes.
 */
using System;
using System.Linq;
using SyriRex.Controls;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace SyriRex.Views
{
    public partial class HtnResultsView : ContentPage
    {
        public HtnResultsView()
        {
            InitializeComponent();
            BindableLayout.SetItemTemplate(ExpanderGrid, new DataTemplate(CreateRegimeResultView));
        }

        private void DurationChanged(object sender, EventArgs e)
        {
            // Loops over a copied list, so changes to Children during the loop don't break it.
            foreach (View child in ExpanderGrid.Children.ToList())
            {
                // Skips children whose lazy content is not a ResultExpander.
                if (child is LazyView lazyView && lazyView.Content is ResultExpander resultExpander)
                    resultExpander.ForceUpdateSizeCommand.Execute(null);
            }
        }

        private void BloodPressureControlTypeChanged(object sender, EventArgs e)
        {
            ExpanderGrid.CollapseAll();
            // Runs after CollapseAll, with a null sender and null arguments.
            ExpanderGrid.CheckLazyViewOnScreen(null, null);
        }
    }
}
