/*
 * A StackLayout control, with its XAML compiled at build time, that exposes a bindable RegimeSteps
 * list of HtnDetailStepModel items, null by default.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SyriRex.Models.Htn;
using SyriRex.Resources;

namespace SyriRex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailStepDosages : StackLayout
    {
        /// <summary>
        /// Two-way default mode lets a list assigned inside the control flow back to the bound
        /// source.
        /// </summary>
        public static readonly BindableProperty RegimeStepsProperty =
            BindableProperty.Create(nameof(RegimeSteps), typeof(List<HtnDetailStepModel>), typeof(DetailStepDosages), null, BindingMode.TwoWay);

        public DetailStepDosages()
        {
            InitializeComponent();            
        }

        public List<HtnDetailStepModel> RegimeSteps
        {
            // Reads through the bindable property store, so binding-set values appear here.
            get => (List<HtnDetailStepModel>)GetValue(RegimeStepsProperty);
            set => SetValue(RegimeStepsProperty, value);
        }
    }
}
