using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class HcvResultsView : ContentPage
   {
      /// <summary>
      /// Loads the page layout defined in the paired XAML markup.
      /// </summary>
      public HcvResultsView()
      {
         // Must run first; named XAML elements are null until it does.
         InitializeComponent();
      }
   }
}
