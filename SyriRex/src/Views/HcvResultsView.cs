using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Expander = Xamarin.CommunityToolkit.UI.Views.Expander;

namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HcvResultsView : ContentPage
    {
        private const String ForegroundBoxClassId = "ForegroundBox";

        public HcvResultsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles a tap on an expander header.
        /// If the expander IsExpanded property is true this will set the view with a ForegroundBox
        /// ClassId next to the tapped expander to 0 opacity, all other views with a ForegroundBox
        /// ClassId to 40% opacity and sets all the other expanders IsExpanded property to false.
        /// If the expander IsExpanded property is false this will set all the views with a ForegroundBox
        /// ClassId opacity to 0.
        /// </summary>
        /// <param name="sender">The sender is an expander object</param>
        /// <param name="e">Event args</param>
        private void Expander_Tapped(object sender, EventArgs e)
        {
            if (sender is Expander expander)
            {
                // Each expander must sit directly in a section Layout, and all sections must be
                // children of one Layout; the siblings are snapshotted before any are changed.
                var elements = (expander.Parent.Parent as Layout).Children.ToList<Element>();

                if (expander.IsExpanded)
                {
                    foreach (var childElement in elements)
                    {
                        var isContainingExpander = childElement == expander.Parent;
                        var childLayout = childElement as Layout;
                        // Only the first BoxView with the ForegroundBox ClassId counts; sections
                        // without one keep their opacity.
                        var foreGroundBox = childLayout.Children.FirstOrDefault(c => c is BoxView boxView && boxView.ClassId == ForegroundBoxClassId) as BoxView;
                        var expanderInLayout = childLayout.Children.FirstOrDefault(c => c is Expander) as Expander;

                        if (foreGroundBox != null)
                        {
                            // 0.4 dims the other sections, while the open section stays undimmed
                            // at 0.
                            foreGroundBox.Opacity = isContainingExpander ? 0 : 0.4d;
                        }

                        // The tapped expander stays open; only the others collapse.
                        if (expanderInLayout != null && !isContainingExpander)
                        {
                            expanderInLayout.IsExpanded = false;
                        }
                    }

                    // Returning here keeps the closing loop below from undoing the dimming just
                    // applied.
                    return;
                }

                // On collapse, every section, including the tapped one, is undimmed.
                foreach (var childElement in elements)
                {
                    var foreGroundBox = (childElement as Layout).Children.FirstOrDefault(c => c is BoxView boxView && boxView.ClassId == ForegroundBoxClassId) as BoxView;

                    if (foreGroundBox != null)
                    {
                        foreGroundBox.Opacity = 0;
                    }
                }
            }
        }
    }
}
