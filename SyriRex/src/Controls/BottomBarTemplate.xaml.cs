/*
 * Code-behind for a compiled XAML Grid whose constructor builds its layout from the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomBarTemplate : Grid
    {
        public BottomBarTemplate()
        {
            InitializeComponent();
        }
    }
}
