/*
 * Builds the HCV therapy detail page in code. InitializeComponent sets page-level values and a
 * title bar, then fills a vertical stack with a header, a summary grid, an expand-all link and a
 * sequence of titled expanders. That stack is wrapped in a scroll view, a bottom bar and a
 * background template. Most content binds to "BindingContext.X" with the page as source, while the
 * guideline list binds to GuidelineLinks. The helper methods fetch styles, colors and converters
 * from Application.Current.Resources and produce translated strings, so those resources must be
 * loaded before the page is built.
 */
using SyriRex.Controls;
using SyriRex.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    /// <summary>
    /// HCV detail page
    /// </summary>
    public partial class HcvDetailsView : ContentPage
    {
        /// <summary>
        /// Points back at the page itself and is assigned first thing in InitializeComponent.
        /// </summary>
        private HcvDetailsView Root;
        /// <summary>
        /// Holds the main stack of header, summary and expanders; it stays null until
        /// InitializeComponent has added every child.
        /// </summary>
        private StackLayout StackLayout;

        /// <summary>
        /// The expanders appear on screen in the order they are added here. Any resource key that
        /// is missing or holds the wrong type makes construction fail partway through.
        /// </summary>
        private void InitializeComponent()
        {
            Root = this;

            SetValue(global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetValue(ViewModelLocator.AutoWireViewModelProperty, true);
            SetValue(NavigationPage.IconColorProperty, GetResource<Color>("SyriRexBlue"));

            var titleBar = new TitleBar();
            titleBar.SetValue(TitleBar.TitleProperty, Translate("DetailsRegime"));
            SetValue(NavigationPage.TitleViewProperty, titleBar);

            var stackLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 90),
                Spacing = 0
            };

            var headerLabel = new Label
            {
                Margin = new Thickness(50, 9, 0, 0),
                Style = GetResource<Style>("DetailHeader")
            };
            headerLabel.SetBinding(Label.TextProperty,
                new Binding("TherapyName", converter: GetResource<IValueConverter>("TranslateConverter")));
            stackLayout.Children.Add(headerLabel);

            var regimeTypeLabel = new Label
            {
                Margin = new Thickness(50, 3, 0, 0),
                Style = GetResource<Style>("DetailRegimeType"),
                Text = Translate("Fixed")
            };
            stackLayout.Children.Add(regimeTypeLabel);

            stackLayout.Children.Add(CreateSummaryGrid());

            var expandAllLabel = new PointerCursorLabel
            {
                Margin = new Thickness(20, 6),
                HorizontalOptions = LayoutOptions.End,
                Style = GetResource<Style>("SmallLinkLabel"),
                Text = Translate("ExpandAll", true)
            };
            var expandAllTap = new TapGestureRecognizer();
            expandAllTap.Tapped += ExpandAll_Tapped;
            expandAllLabel.GestureRecognizers.Add(expandAllTap);
            stackLayout.Children.Add(expandAllLabel);

            var qualityOfEvidence = new HcvDetailQualityOfEvidence();
            qualityOfEvidence.SetBinding(HcvDetailQualityOfEvidence.OpenInfoCommandProperty,
                new Binding("BindingContext.OpenQualityOfEvidenceInfoCommand", source: this));
            qualityOfEvidence.SetBinding(HcvDetailQualityOfEvidence.TherapyProperty,
                new Binding("BindingContext.Therapy", source: this));
            stackLayout.Children.Add(CreateExpander("QualityOfEvidence", qualityOfEvidence));

            var references = new DetailReferences();
            references.SetBinding(DetailReferences.ReferencesProperty,
                new Binding("BindingContext.References", source: this));
            var referencesLayout = new StackLayout();
            referencesLayout.Children.Add(references);
            stackLayout.Children.Add(CreateExpander("References", referencesLayout));

            var dosages = new DetailFixedDosages();
            dosages.SetBinding(DetailFixedDosages.DosagesProperty,
                new Binding("BindingContext.Dosages", source: this));
            stackLayout.Children.Add(CreateExpander("Dosage", dosages));

            var adverseEventsLayout = new StackLayout { Spacing = 20 };
            adverseEventsLayout.SetBinding(BindableLayout.ItemsSourceProperty,
                new Binding("BindingContext.DosageAdverseEvents", source: this));
            BindableLayout.SetItemTemplate(adverseEventsLayout, AdverseEventsTemplate);
            BindableLayout.SetEmptyView(adverseEventsLayout, new Label
            {
                Style = GetResource<Style>("SmallText"),
                Text = Translate("NoAEpct")
            });
            stackLayout.Children.Add(CreateExpander("AdverseEvents", adverseEventsLayout));

            var costs = new DetailCost();
            costs.SetBinding(DetailCost.CostsProperty,
                new Binding("BindingContext.Costs", source: this));
            stackLayout.Children.Add(CreateExpander("Cost", costs));

            var drugInteractionLink = new ExternalLink
            {
                FontFamily = GetResource<string>("SourceSansProRegularFont"),
                FontSize = GetResource<double>("SmallTextSize")
            };
            drugInteractionLink.SetValue(ExternalLink.TextProperty, "HEP Drug Interactions Checker");
            drugInteractionLink.SetValue(ExternalLink.UrlProperty, "https://www.hep-druginteractions.org/checker");
            stackLayout.Children.Add(CreateExpander("DrugInteraction", drugInteractionLink));

            var guidelinesLayout = new StackLayout();
            guidelinesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("GuidelineLinks"));
            BindableLayout.SetItemTemplate(guidelinesLayout, UrlOpenLinkTemplate);
            stackLayout.Children.Add(CreateExpander("GuidelineRecommendations", guidelinesLayout));

            StackLayout = stackLayout;

            var scrollView = new ScrollView { Content = stackLayout };

            var bottomBar = new BottomBarTemplate();
            bottomBar.Children.Add(scrollView);

            var background = new BackgroundImageTemplate();
            background.SetValue(ContentView.ContentProperty, bottomBar);

            Content = background;
        }

        /// <summary>
        /// The grid has one row of height 30 and eleven columns. Auto columns 0, 2, 4 and 6 hold
        /// duration, response, adverse events and cost, with star spacers between them. Column 8 is
        /// a fixed 22 wide for the evidence image, column 9 is auto for the patient count, and
        /// column 10 takes 2*. The star total is 6, so with 600 units of spare width each spacer
        /// gets 100 and column 10 gets 200.
        /// </summary>
        private Grid CreateSummaryGrid()
        {
            var grid = new Grid
            {
                Margin = new Thickness(0, 14, 0, 0),
                Padding = new Thickness(50, 4, 0, 4),
                BackgroundColor = GetResource<Color>("BackgroundBlue"),
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(22) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(30) }
                }
            };

            var durationText = new FormattedString();
            durationText.Spans.Add(CreateValueSpan(new Binding("Therapy.DurationWeeks")));
            durationText.Spans.Add(new Span { Text = " " });
            durationText.Spans.Add(CreateKeySpan(Translate("WeekAbbr")));
            var durationLabel = new Label { VerticalOptions = LayoutOptions.Center, FormattedText = durationText };
            // No column is set on this label, so it falls into column 0.
            grid.Children.Add(durationLabel);

            var responseText = new FormattedString();
            responseText.Spans.Add(CreateKeySpan(Translate("SVRPercentage")));
            responseText.Spans.Add(new Span { Text = " " });
            responseText.Spans.Add(CreateValueSpan(new Binding("Therapy.SustainedVirologicResponse",
                converter: GetResource<IValueConverter>("ConfidenceIntervalToAveragePercentageConverter"))));
            var responseLabel = new Label { VerticalOptions = LayoutOptions.Center, FormattedText = responseText };
            Grid.SetColumn(responseLabel, 2);
            grid.Children.Add(responseLabel);

            var adverseEventsText = new FormattedString();
            adverseEventsText.Spans.Add(CreateKeySpan(Translate("AEPercentage")));
            adverseEventsText.Spans.Add(new Span { Text = " " });
            adverseEventsText.Spans.Add(CreateValueSpan(new Binding("Therapy.AdverseEvents")));
            var adverseEventsLabel = new Label { VerticalOptions = LayoutOptions.Center, FormattedText = adverseEventsText };
            Grid.SetColumn(adverseEventsLabel, 4);
            grid.Children.Add(adverseEventsLabel);

            var costText = new FormattedString();
            costText.Spans.Add(CreateKeySpan("€ "));
            // N0 rounds to whole numbers and adds group separators for the current culture, so
            // 12345.6 becomes "12,346" in an English culture.
            costText.Spans.Add(CreateValueSpan(new Binding("Therapy.Cost", stringFormat: "{0:N0}")));
            var costLabel = new Label { VerticalOptions = LayoutOptions.Center, FormattedText = costText };
            Grid.SetColumn(costLabel, 6);
            grid.Children.Add(costLabel);

            var evidenceImage = new Image
            {
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 11.5,
                VerticalOptions = LayoutOptions.Center
            };
            evidenceImage.SetBinding(Image.SourceProperty, new Binding("Therapy.QualityOfEvidence",
                converter: GetResource<IValueConverter>("QualityOfEvidenceToImageSourceConverter")));
            Grid.SetColumn(evidenceImage, 8);
            grid.Children.Add(evidenceImage);

            var patientCountLabel = new Label
            {
                Style = GetResource<Style>("DetailSummaryValueLabel"),
                VerticalOptions = LayoutOptions.Center
            };
            patientCountLabel.SetBinding(Label.TextProperty, new Binding("Therapy.PatientCount"));
            Grid.SetColumn(patientCountLabel, 9);
            grid.Children.Add(patientCountLabel);

            return grid;
        }

        /// <summary>
        /// Key spans hold fixed text, while value spans get their text only through a binding.
        /// </summary>
        private static Span CreateKeySpan(string text)
        {
            return new Span { Style = GetResource<Style>("DetailSummaryKey"), Text = text };
        }

        private static Span CreateValueSpan(Binding binding)
        {
            // The span shows nothing until the binding context supplies the bound Therapy value.
            var span = new Span { Style = GetResource<Style>("DetailSummaryValue") };
            span.SetBinding(Span.TextProperty, binding);
            return span;
        }

        private static DetailExpander CreateExpander(string titleKey, View content)
        {
            var expander = new DetailExpander();
            // The title is translated once, when the page is built, rather than bound.
            expander.SetValue(DetailExpander.HeaderTitleProperty, Translate(titleKey));
            expander.Content = new ContentView
            {
                Style = GetResource<Style>("DetailExpanderContentView"),
                Content = content
            };
            return expander;
        }

        private static T GetResource<T>(string key)
        {
            // The direct cast throws if the stored value is not of type T.
            return (T)Application.Current.Resources[key];
        }

        private static string Translate(string key, bool lowerCase = false)
        {
            var extension = new TranslateExtension { Text = key, LowerCase = lowerCase };
            // Calling ProvideValue with a null service provider yields a plain string, fixed at
            // build time.
            return ((IMarkupExtension<string>)extension).ProvideValue(null);
        }
    }
}
