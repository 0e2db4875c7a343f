/*
 * A Grid-based control that exposes a regime's quality-of-evidence data and an async command as
 * bindable properties, with its layout built from XAML.
 */
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Models.Htn;

using Xamarin.Forms;

namespace SyriRex.Controls
{
    public partial class HtnDetailQualityOfEvidence : Grid
    {
        #region Property declarations

        /// <summary>
        /// Defaults to null and to two-way binding, so changes made on the control also flow back
        /// to the bound source.
        /// </summary>
        public static readonly BindableProperty RegimeQoEProperty = BindableProperty.Create("RegimeQoE", typeof(HtnRegimeQoE), typeof(HtnDetailQualityOfEvidence), null, BindingMode.TwoWay);
        public static readonly BindableProperty OpenInfoCommandProperty = BindableProperty.Create("OpenInfoCommand", typeof(IAsyncCommand), typeof(HcvDetailQualityOfEvidence), null, BindingMode.TwoWay);

        #endregion

        #region Public members

        public HtnRegimeQoE RegimeQoE
        {
            // Reads through the bindable property store, so values set by a binding are returned.
            get => (HtnRegimeQoE)GetValue(RegimeQoEProperty);
            set => SetValue(RegimeQoEProperty, value);
        }

        public IAsyncCommand OpenInfoCommand
        {
            get => (IAsyncCommand)GetValue(OpenInfoCommandProperty);
            set => SetValue(OpenInfoCommandProperty, value);
        }

        #endregion

        #region Ctor

        public HtnDetailQualityOfEvidence()
        {
            // Builds the XAML-declared children.
            InitializeComponent();
        }

        #endregion
    }
}
