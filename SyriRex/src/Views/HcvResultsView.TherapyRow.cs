/*
 * Builds in code the layout for one therapy result row: a seven-column grid with a single 42-unit
 * row, whose labels and evidence icon bind to properties of the row's data item. Tapping the row
 * passes that item to ViewDetailsCommand, read from TherapyListViewRoot's binding context. Styles
 * and converters are looked up by key, first in the page's resources, then in the application's.
 */
using System.Collections.Generic;
using SyriRex.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    public partial class HcvResultsView : Xamarin.Forms.ContentPage
    {
        private object CreateResultRowTemplate()
        {
            var grid = new Grid
            {
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,*,1.1*,1.3*,30,.8*,20"),
                ColumnSpacing = 0.0,
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("42")
            };

            var tapGestureRecognizer = new TapGestureRecognizer();
            // The command path starts from TherapyListViewRoot, not from the row item, so it
            // resolves against the list's binding context.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ViewDetailsCommand", source: TherapyListViewRoot));
            // "." binds the row's own data item as the command parameter.
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            grid.GestureRecognizers.Add(tapGestureRecognizer);

            AddPercentageLabel(grid, 0, new Binding("DurationWeeks"));
            AddPercentageLabel(grid, 1, new Binding("SustainedVirologicResponse", converter: (IValueConverter)FindStaticResource("ConfidenceIntervalToAveragePercentageConverter")));
            AddPercentageLabel(grid, 2, new Binding("AdverseEvents"));
            // N0 adds group separators and drops decimals, so 84000 shows as "84,000" in an en-US
            // culture.
            AddPercentageLabel(grid, 3, new Binding("Cost", stringFormat: "{0:N0}"));

            var evidenceImage = new Image
            {
                HeightRequest = 15.0,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(evidenceImage, 4);
            evidenceImage.SetBinding(Image.SourceProperty, new Binding("QualityOfEvidence", converter: (IValueConverter)FindStaticResource("QualityOfEvidenceToImageSourceConverter")));
            grid.Children.Add(evidenceImage);

            AddPercentageLabel(grid, 5, new Binding("PatientCount"));

            var expandImage = new Image
            {
                HeightRequest = 15.0,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = ((IMarkupExtension<ImageSource>)new ImageResourceExtension { Source = "Expand.png" }).ProvideValue(null)
            };
            Grid.SetColumn(expandImage, 6);
            grid.Children.Add(expandImage);

            return grid;
        }

        /// <summary>
        /// Used for every text column, so all of them share the PercentageLabel style.
        /// </summary>
        private void AddPercentageLabel(Grid grid, int column, Binding textBinding)
        {
            var label = new Label
            {
                Style = (Style)FindStaticResource("PercentageLabel"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(label, column);
            label.SetBinding(Label.TextProperty, textBinding);
            grid.Children.Add(label);
        }

        private object FindStaticResource(string key)
        {
            // Page resources are checked first, so a page-level key overrides an application-level
            // key with the same name.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // A missing key throws while the row is being built instead of leaving a style or
            // converter null.
            throw new KeyNotFoundException("StaticResource not found for key " + key);
        }
    }
}
