/*
 * Builds, in code, the template for one result card: a LazyView that holds a ResultExpander whose
 * header shows the translated name, whose collapsed part is a two-row summary grid for
 * BestTherapy, and whose expanded part lists the Regimes. LoadResultTemplate assembles the tree,
 * AddHeaderLabel and AddValueLabel put cells into the grid, and Translate and FindResource supply
 * text and resources. All paths bind against the card's binding context, so values appear only
 * once a context with these properties is set.
 */
using System;
using SyriRex.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    public partial class HcvResultsView : ContentPage
    {
        /// <summary>
        /// Builds a new, unshared tree on every call and returns the outer LazyView typed as
        /// object.
        /// </summary>
        private object LoadResultTemplate()
        {
            var resultExpander = new Controls.ResultExpander();

            var resultView = new Controls.LazyView
            {
                Margin = new Thickness(0),
                HeightRequest = 152.5
            };
            // The card's row in the parent grid comes from SortOrder, so cards are placed by that
            // value rather than by the order they are added.
            resultView.SetBinding(Grid.RowProperty, new Binding
            {
                Path = "SortOrder"
            });
            resultView.SetValue(Controls.LazyView.CheckOffScreenProperty, false);

            var nameSpan = new Span();
            // Name passes through the TranslateConverter resource before it is shown as the
            // header's only span.
            nameSpan.SetBinding(Span.TextProperty, new Binding
            {
                Path = "Name",
                Converter = FindResource<IValueConverter>("TranslateConverter")
            });
            resultExpander.SetValue(Controls.ResultExpander.HeaderTitleProperty, new FormattedString
            {
                Spans =
                {
                    nameSpan
                }
            });

            // Six columns and two fixed 30-high rows: row 0 holds headers, row 1 values. After the
            // fixed 25-wide column 4, the rest splits 1:1:1.1:1.3:0.8 (total 5.2), so column 0
            // gets 1/5.2 of it.
            var resultCollapsedContent = new Grid
            {
                Padding = new Thickness(20, 9, 8, 10),
                BackgroundColor = FindResource<Color>("BackgroundBlue"),
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,*,1.1*,1.3*,25,.8*"),
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("30,30"),
                RowSpacing = 8
            };

            // The negative margin cancels the grid's left, top and right padding, so the light
            // band reaches those edges behind row 0. It is added first so the header labels draw
            // over it.
            var headerBackground = new BoxView
            {
                Margin = new Thickness(-20, -9, -8, 0),
                BackgroundColor = FindResource<Color>("BackgroundBlueLight")
            };
            Grid.SetColumnSpan(headerBackground, 6);
            resultCollapsedContent.Children.Add(headerBackground);

            AddHeaderLabel(resultCollapsedContent, "WeekProper", 0, 1);
            AddHeaderLabel(resultCollapsedContent, "SVRPercentage", 1, 1);
            AddHeaderLabel(resultCollapsedContent, "AEPercentage", 2, 1);
            AddHeaderLabel(resultCollapsedContent, "CostHeader", 3, 1);
            // The QoE header spans columns 4 and 5, above both the image and the patient count.
            AddHeaderLabel(resultCollapsedContent, "QoE", 4, 2);

            AddValueLabel(resultCollapsedContent, 0, new Binding
            {
                Path = "BestTherapy.DurationWeeks"
            });
            AddValueLabel(resultCollapsedContent, 1, new Binding
            {
                Converter = FindResource<IValueConverter>("ConfidenceIntervalToAveragePercentageConverter"),
                Path = "BestTherapy.SustainedVirologicResponse"
            });
            AddValueLabel(resultCollapsedContent, 2, new Binding
            {
                Path = "BestTherapy.AdverseEvents"
            });
            // N0 gives group separators and no decimals, so in en-US 12345.6 shows as "12,346".
            AddValueLabel(resultCollapsedContent, 3, new Binding
            {
                StringFormat = "{0:N0}",
                Path = "BestTherapy.Cost"
            });

            // Sits in row 1 of the narrow fixed column 4, under the spanning QoE header.
            var qualityOfEvidenceImage = new Image
            {
                HeightRequest = 15,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(qualityOfEvidenceImage, 1);
            Grid.SetColumn(qualityOfEvidenceImage, 4);
            qualityOfEvidenceImage.SetBinding(Image.SourceProperty, new Binding
            {
                Converter = FindResource<IValueConverter>("QualityOfEvidenceToImageSourceConverter"),
                Path = "BestTherapy.QualityOfEvidence"
            });
            resultCollapsedContent.Children.Add(qualityOfEvidenceImage);

            AddValueLabel(resultCollapsedContent, 5, new Binding
            {
                Path = "BestTherapy.PatientCount"
            });

            resultExpander.SetValue(Controls.ResultExpander.ResultCollapsedContentProperty, resultCollapsedContent);

            var resultExpandedContent = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 20),
                Spacing = 0
            };
            // One child is created per item in Regimes.
            resultExpandedContent.SetBinding(BindableLayout.ItemsSourceProperty, new Binding
            {
                Path = "Regimes"
            });
            // Each regimen gets the regimen block, with its therapies as rows.
            BindableLayout.SetItemTemplate(resultExpandedContent, new DataTemplate(() => CreateRegimenStepView(new DataTemplate(CreateResultRowTemplate))));

            resultExpander.SetValue(Controls.ResultExpander.ResultExpandedContentProperty, resultExpandedContent);
            resultView.SetValue(Controls.LazyView.LazyContentProperty, resultExpander);

            return resultView;
        }

        /// <summary>
        /// Places a translated, styled header in row 0, the default row, at the given column and
        /// span.
        /// </summary>
        private void AddHeaderLabel(Grid grid, string textKey, int column, int columnSpan)
        {
            var label = new Label
            {
                Style = FindResource<Style>("HtnResultStepTableHeaderLabel"),
                Text = Translate(textKey)
            };
            Grid.SetColumn(label, column);
            Grid.SetColumnSpan(label, columnSpan);
            grid.Children.Add(label);
        }

        /// <summary>
        /// Places a styled label in row 1 whose text comes only from the given binding, so the
        /// caller sets the path, converter or format.
        /// </summary>
        private void AddValueLabel(Grid grid, int column, BindingBase textBinding)
        {
            var label = new Label
            {
                Style = FindResource<Style>("PercentageLabel"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(label, 1);
            Grid.SetColumn(label, column);
            label.SetBinding(Label.TextProperty, textBinding);
            grid.Children.Add(label);
        }

        /// <summary>
        /// Uses TranslateExtension outside XAML by setting Text to the key and calling ProvideValue
        /// with no service provider.
        /// </summary>
        private static string Translate(string key)
        {
            return ((IMarkupExtension<string>)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Page resources win over application resources. A key found in neither ends at the
        /// application dictionary's indexer, and a value of another type fails the cast.
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;

            return (T)Application.Current.Resources[key];
        }
    }
}
