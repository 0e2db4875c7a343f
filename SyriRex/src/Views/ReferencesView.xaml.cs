/*
 * Xamarin.Forms page whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReferencesView : ContentPage
	{
		public ReferencesView()
		{
			// Builds the XAML-declared controls, which exist only after this call.
			InitializeComponent();

		}
	}
}
