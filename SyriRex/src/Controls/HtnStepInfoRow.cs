/*
 * Lays out one table row as a six-column grid of labels plus a quality-of-evidence indicator, all
 * created once and reused. Each of the four bindable properties calls the same Refresh on change,
 * and Refresh rewrites every cell from the current StepInfo, DurationMonths, ShowLabels and
 * CheckedBloodPressureControlType, so they can be set in any order. Refresh runs only on a change,
 * so the cells stay empty until one of them is set. Labels take the PercentageLabel style from the
 * application resources, which must be present when the row is built.
 */
using System.Globalization;
using SyriRex.Converters;
using SyriRex.Enums;
using SyriRex.Shared.Dto;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    /// <summary>
    /// One row of a hypertension table, in the columns of its header: months, blood-pressure control
    /// for the checked measure and adverse events as average percentages, cost, quality of evidence and
    /// patient count. ShowLabels sets the figures in bold.
    /// </summary>
    public class HtnStepInfoRow : Grid
    {
        public static readonly BindableProperty StepInfoProperty = BindableProperty.Create(
            nameof(StepInfo), typeof(HtnStepInfoDto), typeof(HtnStepInfoRow), propertyChanged: Refresh);

        public static readonly BindableProperty DurationMonthsProperty = BindableProperty.Create(
            nameof(DurationMonths), typeof(string), typeof(HtnStepInfoRow), propertyChanged: Refresh);

        public static readonly BindableProperty ShowLabelsProperty = BindableProperty.Create(
            nameof(ShowLabels), typeof(bool), typeof(HtnStepInfoRow), false, propertyChanged: Refresh);

        public static readonly BindableProperty CheckedBloodPressureControlTypeProperty = BindableProperty.Create(
            nameof(CheckedBloodPressureControlType), typeof(BloodPressureControlType), typeof(HtnStepInfoRow), BloodPressureControlType.LessThan140, propertyChanged: Refresh);

        /// <summary>
        /// One converter instance formats both interval columns; see Percentage.
        /// </summary>
        private readonly ConfidenceIntervalToAveragePercentageConverter _percentageConverter = new ConfidenceIntervalToAveragePercentageConverter();
        private readonly Label _months = CreateLabel();
        private readonly Label _bloodPressureControl = CreateLabel();
        private readonly Label _adverseEvents = CreateLabel();
        private readonly Label _cost = CreateLabel();
        private readonly QualityOfEvidenceIndicator _qualityOfEvidence = new QualityOfEvidenceIndicator { HorizontalOptions = LayoutOptions.Start };
        private readonly Label _patientCount = CreateLabel();

        public HtnStepInfoRow()
        {
            // Six widths, in the order the cells are added below: the fifth is a fixed 30 units
            // for the indicator, and the other five share the remaining width in the given star
            // proportions.
            ColumnDefinitions = (ColumnDefinitionCollection)new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString(".8*,1.1*,.9*,*,30,.8*");
            Children.Add(_months, 0, 0);
            Children.Add(_bloodPressureControl, 1, 0);
            Children.Add(_adverseEvents, 2, 0);
            Children.Add(_cost, 3, 0);
            Children.Add(_qualityOfEvidence, 4, 0);
            Children.Add(_patientCount, 5, 0);
        }

        public HtnStepInfoDto StepInfo
        {
            get => (HtnStepInfoDto)GetValue(StepInfoProperty);
            set => SetValue(StepInfoProperty, value);
        }

        public string DurationMonths
        {
            get => (string)GetValue(DurationMonthsProperty);
            set => SetValue(DurationMonthsProperty, value);
        }

        public bool ShowLabels
        {
            get => (bool)GetValue(ShowLabelsProperty);
            set => SetValue(ShowLabelsProperty, value);
        }

        public BloodPressureControlType CheckedBloodPressureControlType
        {
            get => (BloodPressureControlType)GetValue(CheckedBloodPressureControlTypeProperty);
            set => SetValue(CheckedBloodPressureControlTypeProperty, value);
        }

        private static Label CreateLabel() =>
            new Label { Style = (Style)Application.Current.Resources["PercentageLabel"], VerticalOptions = LayoutOptions.Center };

        /// <summary>
        /// Without step info, as in the row for no period, every figure shows "-".
        /// </summary>
        private static void Refresh(BindableObject bindable, object oldValue, object newValue)
        {
            var row = (HtnStepInfoRow)bindable;
            var info = row.StepInfo;
            // The LessThan140 choice shows BloodPressureControl, and any other choice shows
            // BloodPressureLessThan140OrMinus20. A null info leaves both null, which Percentage
            // turns into "-".
            var bloodPressureControl = row.CheckedBloodPressureControlType == BloodPressureControlType.LessThan140
                ? info?.BloodPressureControl
                : info?.BloodPressureLessThan140OrMinus20;

            row._months.Text = row.DurationMonths;
            row._bloodPressureControl.Text = row.Percentage(bloodPressureControl);
            row._adverseEvents.Text = row.Percentage(info?.AdverseEvents);
            // "N0" in the current culture gives a whole number with group separators. For example,
            // 12345.6 becomes "12,346" in en-US.
            row._cost.Text = info == null ? "-" : info.Cost.ToString("N0", CultureInfo.CurrentCulture);
            row._qualityOfEvidence.IsVisible = info != null;
            // When info is null the indicator is hidden, and default only keeps the property
            // assigned.
            row._qualityOfEvidence.QualityOfEvidence = info?.QualityOfEvidence ?? default;
            row._patientCount.Text = info == null ? "-" : info.PatientCount.ToString();
            // The indicator is not in this list, so bold applies to the five text cells only.
            foreach (var label in new[] { row._months, row._bloodPressureControl, row._adverseEvents, row._cost, row._patientCount })
            {
                label.FontAttributes = row.ShowLabels ? FontAttributes.Bold : FontAttributes.None;
            }
        }

        /// <summary>
        /// Goes through the same IValueConverter that bindings use, so the row matches other
        /// tables: an interval averaging 94.6 shows "95%", and null shows "-".
        /// </summary>
        private string Percentage(ConfidenceInterval interval) =>
            (string)_percentageConverter.Convert(interval, typeof(string), null, CultureInfo.CurrentCulture);
    }
}
