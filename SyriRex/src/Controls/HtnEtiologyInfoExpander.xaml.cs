/*
 * Expander control derived from NotificationExpander, whose constructor only loads its
 * XAML-declared layout.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SyriRex.Enums;

namespace SyriRex.Controls
{
    public partial class HtnEtiologyInfoExpander : NotificationExpander
    {
        public HtnEtiologyInfoExpander()
        {
            // Builds the declared elements, so it must run before any of them are used.
            InitializeComponent();
        }
    }
}
