/*
 * Builds in code the card for one regimen in a results list. A lazily created container sits in a
 * grid row chosen by the item's SortOrder and holds an expander whose header shows the translated
 * name and group. The collapsed side shows the regimen type and a table of step rows for no
 * duration, three months and six months; their visibility follows flags on the binding context of
 * TherapyListViewRoot. The expanded side lists the regimen's steps and a details link bound to a
 * command. Styles, colours and converters come from FindResource, and fixed texts come from
 * Translate.
 */
using System;
using SyriRex.Controls;
using SyriRex.Enums;
using SyriRex.Models.Htn;
using SyriRex.Resources;
using SyriRex.Shared.Enum;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    public partial class HtnResultsView : ContentPage
    {
        /// <summary>
        /// Returns a LazyView with the expander as its lazy content. Plain binding paths resolve
        /// against the regimen item, while bindings with TherapyListViewRoot as source read state
        /// shared by the whole list.
        /// </summary>
        private object CreateRegimeResultView()
        {
            var regimeView = new LazyView();
            // The row comes from the item's SortOrder, so the card's place in the parent grid
            // follows that value rather than the order in which cards are added.
            regimeView.SetBinding(Grid.RowProperty, "SortOrder");
            regimeView.SetValue(LazyView.CheckOffScreenProperty, true);
            regimeView.SetValue(VisualElement.HeightRequestProperty, 152.5);

            var expander = new ResultExpander();

            var nameSpan = new Span();
            nameSpan.SetBinding(Span.TextProperty, new Binding("Name", converter: FindResource<IValueConverter>("TranslateConverter")));
            var groupSpan = new Span();
            groupSpan.SetBinding(Span.TextProperty, new Binding("GroupName", converter: FindResource<IValueConverter>("TranslateConverter")));
            // The literal spans add the parentheses, so Name "A" and GroupName "B" produce the
            // header "A (B)", each part translated first.
            var headerTitle = new FormattedString
            {
                Spans = { nameSpan, new Span { Text = " (" }, groupSpan, new Span { Text = ")" } }
            };
            expander.SetValue(ResultExpander.HeaderTitleProperty, headerTitle);

            expander.SetValue(ResultExpander.ResultCollapsedContentProperty, CreateCollapsedContent());
            expander.SetValue(ResultExpander.ResultExpandedContentProperty, CreateExpandedContent());

            regimeView.SetValue(LazyView.LazyContentProperty, expander);
            return regimeView;
        }

        private View CreateCollapsedContent()
        {
            // Row 0 has a fixed height of 25 units for the type label, and row 1 sizes to the step
            // table.
            var collapsedGrid = new Grid
            {
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("25,Auto")
            };

            var typeLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                Style = FindResource<Style>("ResultSubHeaderLabel")
            };
            typeLabel.SetBinding(Label.TextProperty, new Binding("Type", converter: FindResource<IValueConverter>("RegimeTypeToStringConverter")));
            collapsedGrid.Children.Add(typeLabel);

            var stepsInfo = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 8),
                BackgroundColor = FindResource<Color>("BackgroundBlue"),
                Spacing = 0
            };
            Grid.SetRow(stepsInfo, 1);

            var tableHeader = new Grid
            {
                Margin = new Thickness(0, 0, 0, 5),
                Padding = new Thickness(20, 5, 8, 4),
                BackgroundColor = FindResource<Color>("BackgroundBlueLight"),
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString(".8*,1.1*,.9*,*,30,.8*")
            };
            tableHeader.Children.Add(CreateTableHeaderLabel("MonthsAbbr", 0));
            tableHeader.Children.Add(CreateTableHeaderLabel("BPCPercentage", 1));
            tableHeader.Children.Add(CreateTableHeaderLabel("AEPercentage", 2));
            tableHeader.Children.Add(CreateTableHeaderLabel("CostHeader", 3));
            var qualityLabel = CreateTableHeaderLabel("QoE", 4);
            // Quality of evidence spans the last two columns, so its header covers both the
            // 30-unit column and the .8* column of each row beneath it.
            Grid.SetColumnSpan(qualityLabel, 2);
            tableHeader.Children.Add(qualityLabel);
            stepsInfo.Children.Add(tableHeader);

            // This row shows "-" as its duration. Unlike the rows from CreateStepInfoView, it
            // binds neither StepInfo nor CheckedBloodPressureControlType.
            var noDurationRow = new HtnStepInfoRow { Margin = new Thickness(20, 3, 8, 0) };
            noDurationRow.SetValue(HtnStepInfoRow.DurationMonthsProperty, "-");
            noDurationRow.SetValue(HtnStepInfoRow.ShowLabelsProperty, true);
            // The MultiBinding re-runs NoneConverter whenever either the three-month or the
            // six-month flag on the list root's context changes.
            var noneChecked = new MultiBinding
            {
                Converter = FindResource<IMultiValueConverter>("NoneConverter"),
                Bindings =
                {
                    new Binding("BindingContext.ThreeMonthChecked", source: TherapyListViewRoot),
                    new Binding("BindingContext.SixMonthChecked", source: TherapyListViewRoot)
                }
            };
            noDurationRow.SetBinding(VisualElement.IsVisibleProperty, noneChecked);
            var noDurationView = new LazyView();
            noDurationView.SetValue(LazyView.LazyContentProperty, noDurationRow);
            stepsInfo.Children.Add(noDurationView);

            // Each duration row has its own flag, so the three-month and six-month rows can be
            // visible together. Both read their data from the item's LastStep.
            stepsInfo.Children.Add(CreateStepInfoView("3", "BindingContext.ThreeMonthChecked", "LastStep.ThreeMonthsInfo"));
            stepsInfo.Children.Add(CreateStepInfoView("6", "BindingContext.SixMonthChecked", "LastStep.SixMonthsInfo"));

            collapsedGrid.Children.Add(stepsInfo);
            return collapsedGrid;
        }

        /// <summary>
        /// The text is resolved from the key once, when the label is built, and every header label
        /// shares one style.
        /// </summary>
        private Label CreateTableHeaderLabel(string textKey, int column)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            label.Style = FindResource<Style>("HtnResultStepTableHeaderLabel");
            label.Text = Translate(textKey);
            return label;
        }

        /// <summary>
        /// The durationMonths argument is shown as literal text. The checkedPath argument is
        /// resolved against TherapyListViewRoot, and stepInfoPath is resolved against the row's
        /// inherited binding context, which is the regimen item.
        /// </summary>
        private View CreateStepInfoView(string durationMonths, string checkedPath, string stepInfoPath)
        {
            var stepRow = new HtnStepInfoRow { Margin = new Thickness(20, 3, 8, 0) };
            stepRow.SetBinding(HtnStepInfoRow.CheckedBloodPressureControlTypeProperty,
                new Binding("BindingContext.CheckedBloodPressureControlType", source: TherapyListViewRoot));
            stepRow.SetValue(HtnStepInfoRow.DurationMonthsProperty, durationMonths);
            stepRow.SetBinding(VisualElement.IsVisibleProperty, new Binding(checkedPath, source: TherapyListViewRoot));
            stepRow.SetValue(HtnStepInfoRow.ShowLabelsProperty, true);
            // A plain path with no source uses the inherited binding context, so StepInfo comes
            // from the regimen item, not from the list root.
            stepRow.SetBinding(HtnStepInfoRow.StepInfoProperty, stepInfoPath);

            // The row is wrapped in a LazyView, matching the treatment of the no-duration row.
            var stepView = new LazyView();
            stepView.SetValue(LazyView.LazyContentProperty, stepRow);
            return stepView;
        }

        private View CreateExpandedContent()
        {
            var expandedContent = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 18),
                Spacing = 9
            };

            // The three rows hold, in order, the title with its details link, the list of steps
            // and the separator.
            var regimeGrid = new Grid
            {
                Margin = new Thickness(16, 0, 8, 6),
                RowDefinitions = (RowDefinitionCollection)new RowDefinitionCollectionTypeConverter().ConvertFromInvariantString("Auto,Auto,Auto"),
                RowSpacing = 0
            };

            var titleGrid = new Grid
            {
                Margin = new Thickness(0, 0, 0, 10),
                ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*,Auto")
            };
            var detailsTap = new TapGestureRecognizer();
            detailsTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.ViewRegimeDetailsCommand", source: TherapyListViewRoot));
            // The "." path passes the regimen item itself as the parameter of
            // ViewRegimeDetailsCommand.
            detailsTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            titleGrid.GestureRecognizers.Add(detailsTap);

            var typeLabel = new Label
            {
                Padding = new Thickness(0, 0, 0, 2),
                Style = FindResource<Style>("ResultSubHeaderLabel")
            };
            typeLabel.SetBinding(Label.TextProperty, new Binding("Type", converter: FindResource<IValueConverter>("RegimeTypeToStringConverter")));
            titleGrid.Children.Add(typeLabel);

            var detailsLabel = new PointerCursorLabel { Margin = new Thickness(0, 0, 0, 3) };
            Grid.SetColumn(detailsLabel, 1);
            // The details link is hidden for the Unspecified regimen type, but the tap still sits on
            // the whole title grid.
            detailsLabel.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("Type", converter: FindResource<IValueConverter>("EnumInequalityConverter"), converterParameter: RegimeType.Unspecified));
            detailsLabel.Style = FindResource<Style>("SmallLinkLabel");
            detailsLabel.Text = Translate("Details", true);
            detailsLabel.VerticalOptions = LayoutOptions.End;
            titleGrid.Children.Add(detailsLabel);
            regimeGrid.Children.Add(titleGrid);

            var stepsLayout = new StackLayout();
            Grid.SetRow(stepsLayout, 1);
            // The template produces one view for each element of RegimeSteps.
            stepsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "RegimeSteps");
            BindableLayout.SetItemTemplate(stepsLayout, CreateRegimeStepTemplate());
            regimeGrid.Children.Add(stepsLayout);

            var separator = new BoxView
            {
                BackgroundColor = FindResource<Color>("SeparatorColor"),
                HeightRequest = 1
            };
            Grid.SetRow(separator, 2);
            // When IsNotLastItem is false, the separator is hidden, so the final card ends without
            // a line.
            separator.SetBinding(VisualElement.IsVisibleProperty, "IsNotLastItem");
            regimeGrid.Children.Add(separator);

            expandedContent.Children.Add(regimeGrid);
            return expandedContent;
        }

        /// <summary>
        /// The lookup checks the page's own dictionary first and falls back to the application's
        /// dictionary only when the page has no entry or no dictionary. The explicit cast throws if
        /// the stored value has another type, and value types such as Color are unboxed by it.
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// The markup extension is called directly through IMarkupExtension&lt;string&gt; with a
        /// null service provider. LowerCase is set only by callers that pass true, as the details
        /// link does.
        /// </summary>
        private static string Translate(string key, bool lowerCase = false)
        {
            IMarkupExtension<string> extension = new TranslateExtension { Text = key, LowerCase = lowerCase };
            return extension.ProvideValue(null);
        }
    }
}
