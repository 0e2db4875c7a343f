/*
 * Grid-derived control whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls
{
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class BottomBar : Xamarin.Forms.Grid
   {
      public BottomBar()
      {
         // Loads the XAML-declared children; without it the grid stays empty.
         InitializeComponent();
      }
   }
}
