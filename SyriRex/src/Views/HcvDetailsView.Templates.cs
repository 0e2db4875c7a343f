/*
 * Builds two item templates for the details page, one for adverse events bound to AdverseEvents
 * and Dosage, one for an external link styled from resources and bound to Text and Url.
 */
using Xamarin.Forms;
using SyriRex.Controls;

namespace SyriRex.Views
{
	public partial class HcvDetailsView : ContentPage
	{
		private DataTemplate AdverseEventsTemplate => new DataTemplate(() =>
		{
			var adverseEvents = new DetailAdverseEvents();
			adverseEvents.SetBinding(DetailAdverseEvents.AdverseEventsProperty, "AdverseEvents");
			adverseEvents.SetBinding(DetailAdverseEvents.DosageProperty, "Dosage");
			return adverseEvents;
		});

		private DataTemplate UrlOpenLinkTemplate => new DataTemplate(() =>
		{
			var urlOpenLink = new ExternalLink();
			// Resources are looked up each time the template creates a link, so page-level values
			// take precedence over application ones.
			urlOpenLink.FontFamily = (string)FindStaticResource("SourceSansProRegularFont");
			urlOpenLink.FontSize = (double)FindStaticResource("SmallTextSize");
			urlOpenLink.SetBinding(ExternalLink.TextProperty, "Text");
			urlOpenLink.SetBinding(ExternalLink.UrlProperty, "Url");
			return urlOpenLink;
		});

		private object FindStaticResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}

			// Reached only when the page has no entry for the key.
			return Application.Current.Resources[key];
		}
	}
}
