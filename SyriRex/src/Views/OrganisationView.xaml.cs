/*
 * Code-behind for a Xamarin.Forms view whose constructor only builds the layout declared in its
 * XAML.
 */
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace SyriRex.Views
{
    public partial class OrganisationView
	{
		public OrganisationView ()
		{
			InitializeComponent ();
		}
    }

}
