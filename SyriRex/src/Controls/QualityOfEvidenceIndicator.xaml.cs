/*
 * A Grid-based view whose layout is loaded from its XAML by InitializeComponent. It exposes one
 * bindable QualityOfEvidence value, which defaults to two-way binding, so a bound source can both
 * drive it and receive changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SyriRex.Shared.Enum;

namespace SyriRex.Controls
{
    public partial class QualityOfEvidenceIndicator : Grid
    {
        public QualityOfEvidenceIndicator()
        {
            InitializeComponent();
        }

        public static readonly BindableProperty QualityOfEvidenceProperty = BindableProperty.Create(
            nameof(QualityOfEvidence), typeof(QualityOfEvidence), typeof(QualityOfEvidenceIndicator), defaultBindingMode: BindingMode.TwoWay);

        public QualityOfEvidence QualityOfEvidence
        {
            get => (QualityOfEvidence) GetValue(QualityOfEvidenceProperty);
            set => SetValue(QualityOfEvidenceProperty, value);
        }
    }
}
