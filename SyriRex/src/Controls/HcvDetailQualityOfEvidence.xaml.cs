/*
 * A Grid whose children come from its paired XAML file, exposing a therapy overview and an async
 * command as bindable properties so a page can pass in both data and an info action.
 */
using AsyncAwaitBestPractices.MVVM;
using SyriRex.Extensions;
using SyriRex.Models.Hcv;
using SyriRex.Resources;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    public partial class HcvDetailQualityOfEvidence : Grid
    {
        /// <summary>
        /// No default value is given, so Therapy stays null until it is bound or set.
        /// </summary>
        public static readonly BindableProperty TherapyProperty =
            BindableProperty.Create(nameof(Therapy), typeof(HcvTherapyOverview), typeof(HcvDetailQualityOfEvidence));

        public static readonly BindableProperty OpenInfoCommandProperty =
            BindableProperty.Create(nameof(OpenInfoCommand), typeof(IAsyncCommand), typeof(HcvDetailQualityOfEvidence));

        public HcvDetailQualityOfEvidence()
        {
            InitializeComponent();
        }

        public HcvTherapyOverview Therapy
        {
            get
            {
                return (HcvTherapyOverview)GetValue(TherapyProperty);
            }
            set
            {
                SetValue(TherapyProperty, value);
            }
        }

        /// <summary>
        /// The wrapper goes through GetValue and SetValue so data bindings on the property keep
        /// working.
        /// </summary>
        public IAsyncCommand OpenInfoCommand
        {
            get
            {
                return (IAsyncCommand)GetValue(OpenInfoCommandProperty);
            }
            set
            {
                SetValue(OpenInfoCommandProperty, value);
            }
        }
    }
}
