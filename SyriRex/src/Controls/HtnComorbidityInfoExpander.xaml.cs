/*
 * Code-behind for a NotificationExpander subclass whose content is declared in its compiled XAML
 * markup.
 */
using SyriRex.Controls;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HtnComorbidityInfoExpander : NotificationExpander
    {
        public HtnComorbidityInfoExpander()
        {
            // Builds the elements declared in the XAML, so without this call none of the
            // markup-defined content appears.
            InitializeComponent ();
        }
    }
}
