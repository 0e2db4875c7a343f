/*
 * Builds in code the list template for one regime step in the hypertension results. Each step gets
 * a tappable header with its medicines and a details link, a six-column table header, a stack of
 * per-period rows and a separator. Values for the step come from the item's own binding context.
 * Page-wide flags and commands come from the binding context of TherapyListViewRoot. Styles,
 * colors and converters are found through FindTemplateResource, which checks the page's resources
 * before the application's.
 */
using SyriRex.Controls;
using SyriRex.Models.Htn;
using SyriRex.Resources;
using SyriRex.Shared.Enum;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class HtnResultsView : ContentPage
    {
        /// <summary>
        /// Returns a factory template: the lambda runs for each item the list builds, so every
        /// control, gesture and binding below is created fresh per step and never shared between
        /// items.
        /// </summary>
        private DataTemplate CreateRegimeStepTemplate()
        {
            return new DataTemplate(() =>
            {
                var headerGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                var tapGesture = new TapGestureRecognizer();
                // The command lives on the page's view model rather than on the step, so the
                // binding is sourced from TherapyListViewRoot and goes through its BindingContext;
                // the parameter path "." passes the tapped step item itself.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ViewRegimeStepDetailsCommand", source: TherapyListViewRoot));
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                headerGrid.GestureRecognizers.Add(tapGesture);

                var medicinLabel = new Label
                {
                    Margin = new Thickness(0, 0, 0, 4),
                    Style = (Style)FindTemplateResource("HtnResultStepExpanderHeaderLabel")
                };
                // MedicinDoses is turned into display text by the MedicinListToStringConverter
                // resource; the label sits in column 0, the star column, so it takes all width the
                // details link leaves.
                medicinLabel.SetBinding(Label.TextProperty, new Binding("MedicinDoses", converter: (IValueConverter)FindTemplateResource("MedicinListToStringConverter")));
                headerGrid.Children.Add(medicinLabel);

                var detailsLabel = new PointerCursorLabel
                {
                    Margin = new Thickness(0, 0, 0, 3),
                    Style = (Style)FindTemplateResource("SmallLinkLabel"),
                    Text = Translate("Details", true),
                    VerticalOptions = LayoutOptions.Start
                };
                // Column 1 is Auto-sized, so the link takes only the width of its translated text
                // at the right edge of the header.
                Grid.SetColumn(detailsLabel, 1);
                // Visibility depends on the enclosing regime's Type, not the step's, so the source
                // walks up to the nearest HtnRegime binding context; the link shows only when that
                // type equals RegimeType.Fixed.
                detailsLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                    "Type",
                    converter: (IValueConverter)FindTemplateResource("EnumEqualityConverter"),
                    converterParameter: RegimeType.Fixed,
                    source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(HtnRegime))));
                headerGrid.Children.Add(detailsLabel);

                var tableHeaderGrid = new Grid
                {
                    Padding = new Thickness(20, 5, 0, 4),
                    BackgroundColor = (Color)FindTemplateResource("BackgroundBlueLight"),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1.1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.9, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(30) },
                        new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) }
                    }
                };
                // Columns 0 to 3 get one header each, with no span; the label texts are
                // translation keys resolved by CreateTableHeaderLabel.
                tableHeaderGrid.Children.Add(CreateTableHeaderLabel("MonthsAbbr", 0, 1));
                tableHeaderGrid.Children.Add(CreateTableHeaderLabel("BPCPercentage", 1, 1));
                tableHeaderGrid.Children.Add(CreateTableHeaderLabel("AEPercentage", 2, 1));
                tableHeaderGrid.Children.Add(CreateTableHeaderLabel("CostHeader", 3, 1));
                // The quality-of-evidence header spans the fixed 30-unit column and the last star
                // column, so it covers columns 4 and 5.
                tableHeaderGrid.Children.Add(CreateTableHeaderLabel("QoE", 4, 2));

                var stepsLayout = new StackLayout
                {
                    Padding = new Thickness(20, 7, 0, 7),
                    BackgroundColor = (Color)FindTemplateResource("BackgroundBlue"),
                    Spacing = 0
                };

                // The no-period row has a fixed "-" duration and binds neither StepInfo nor the
                // blood pressure control type. Its visibility comes from NoneConverter applied to
                // both the three-month and six-month flags, so it is recomputed whenever either
                // flag changes.
                var noPeriodRow = new HtnStepInfoRow { Margin = new Thickness(0, 3, 0, 0) };
                noPeriodRow.SetValue(HtnStepInfoRow.DurationMonthsProperty, "-");
                noPeriodRow.SetValue(HtnStepInfoRow.ShowLabelsProperty, false);
                var noPeriodCheckedBinding = new MultiBinding { Converter = (IMultiValueConverter)FindTemplateResource("NoneConverter") };
                noPeriodCheckedBinding.Bindings.Add(new Binding("BindingContext.ThreeMonthChecked", source: TherapyListViewRoot));
                noPeriodCheckedBinding.Bindings.Add(new Binding("BindingContext.SixMonthChecked", source: TherapyListViewRoot));
                noPeriodRow.SetBinding(VisualElement.IsVisibleProperty, noPeriodCheckedBinding);
                // The row is handed to a LazyView as its LazyContent instead of being added
                // directly, the same way CreateStepInfoLazyView wraps the two period rows.
                var noPeriodLazyView = new LazyView();
                noPeriodLazyView.SetValue(LazyView.LazyContentProperty, noPeriodRow);
                stepsLayout.Children.Add(noPeriodLazyView);

                // Rows are added in this order: no-period, 3 months, 6 months. Each period row
                // pairs a page-level checked flag with the step's own info property for that
                // period.
                stepsLayout.Children.Add(CreateStepInfoLazyView("3", "BindingContext.ThreeMonthChecked", "ThreeMonthsInfo"));
                stepsLayout.Children.Add(CreateStepInfoLazyView("6", "BindingContext.SixMonthChecked", "SixMonthsInfo"));

                var separator = new BoxView
                {
                    BackgroundColor = (Color)FindTemplateResource("ExpanderSeparatorColor"),
                    HeightRequest = 1
                };
                // IsNotLastItem is read from the step, so the line between steps is hidden under
                // the final item.
                separator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsNotLastItem"));

                return new StackLayout
                {
                    Spacing = 0,
                    Children = { headerGrid, tableHeaderGrid, stepsLayout, separator }
                };
            });
        }

        /// <summary>
        /// Translates textKey for the label text. The span is set only when it exceeds 1, because a
        /// Grid child already spans one column by default. For example, ("QoE", 4, 2) places the
        /// label in column 4 and stretches it over column 5.
        /// </summary>
        private Label CreateTableHeaderLabel(string textKey, int column, int columnSpan)
        {
            var label = new Label
            {
                Style = (Style)FindTemplateResource("HtnResultStepTableHeaderLabel"),
                Text = Translate(textKey)
            };
            Grid.SetColumn(label, column);
            if (columnSpan > 1)
                Grid.SetColumnSpan(label, columnSpan);
            return label;
        }

        /// <summary>
        /// checkedPath is resolved against TherapyListViewRoot, while stepInfoPath has no source
        /// and so binds to the step item. For example, ("6", "BindingContext.SixMonthChecked",
        /// "SixMonthsInfo") shows the step's six-month info only while the page's six-month flag is
        /// true.
        /// </summary>
        private LazyView CreateStepInfoLazyView(string durationMonths, string checkedPath, string stepInfoPath)
        {
            var row = new HtnStepInfoRow { Margin = new Thickness(0, 3, 0, 0) };
            row.SetBinding(HtnStepInfoRow.CheckedBloodPressureControlTypeProperty, new Binding("BindingContext.CheckedBloodPressureControlType", source: TherapyListViewRoot));
            row.SetValue(HtnStepInfoRow.DurationMonthsProperty, durationMonths);
            row.SetBinding(VisualElement.IsVisibleProperty, new Binding(checkedPath, source: TherapyListViewRoot));
            row.SetValue(HtnStepInfoRow.ShowLabelsProperty, false);
            row.SetBinding(HtnStepInfoRow.StepInfoProperty, new Binding(stepInfoPath));

            var lazyView = new LazyView();
            lazyView.SetValue(LazyView.LazyContentProperty, row);
            return lazyView;
        }

        private object FindTemplateResource(string key)
        {
            // A key in the page's own dictionary wins over the same key at application level. If
            // neither holds the key, the ResourceDictionary indexer throws KeyNotFoundException
            // rather than returning null.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
