/*
 * Shows the accept button only once the user scrolls within 50 units of the content's end, with a
 * scroll indicator until then; scroll and layout events re-check this.
 */
using System;
using Xamarin.Forms;

namespace SyriRex.Views
{
    public partial class DisclaimerWallView : ContentPage
    {
        /// <summary>
        /// Never reset, so scrolling back up keeps the button shown.
        /// </summary>
        private bool _hasScrolledToEnd;

        public DisclaimerWallView()
        {
            InitializeComponent();
        }

        private void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            // With content height 1000 and view height 600, a ScrollY of 360 gives 960 > 950,
            // which counts as the end.
            _hasScrolledToEnd |= ScrollView.ScrollY + ScrollView.Height > ScrollView.ContentSize.Height - 50;

            ScrollIndicator.IsVisible = !_hasScrolledToEnd;
            AcceptButton.IsVisible = _hasScrolledToEnd;
        }

        /// <summary>
        /// Re-checks after layout, so content shorter than the view can show the button without any
        /// scrolling.
        /// </summary>
        private void ScrollView_LayoutChanged(object sender, EventArgs e)
        {
            UpdateVisibility();
        }

        private void ScrollView_DownTapped(object sender, EventArgs e)
        {
            ScrollView.ScrollToAsync(0, ScrollView.ScrollY + 250, true);
        }
    }
}
