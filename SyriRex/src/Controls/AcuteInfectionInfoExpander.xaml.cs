/*
 * Expander control, derived from NotificationExpander, whose content comes entirely from its
 * compiled XAML markup.
 */
using SyriRex.Enums;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AcuteInfectionInfoExpander : NotificationExpander
    {
        /// <summary>
        /// InitializeComponent builds the XAML-defined content; without it the expander shows
        /// nothing.
        /// </summary>
        public AcuteInfectionInfoExpander() => InitializeComponent();
    }
}
