/*
 * StackLayout control with a bindable Costs sequence of CostModel items, which pages can assign or
 * data-bind.
 */
using System.Collections.Generic;
using SyriRex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailCost : StackLayout
    {
        /// <summary>
        /// Registered without a default value, so Costs is null until set or bound.
        /// </summary>
        public static readonly BindableProperty CostsProperty = BindableProperty.Create(nameof(Costs), typeof(IEnumerable<CostModel>), typeof(DetailCost));

        public IEnumerable<CostModel> Costs
        {
            // Reads and writes go through the bindable store, so bindings and direct assignment
            // share one value.
            get => (IEnumerable<CostModel>)GetValue(CostsProperty);
            set => SetValue(CostsProperty, value);
        }

        public DetailCost()
        {
            // Builds the child views declared in the compiled XAML.
            InitializeComponent();
        }
    }
}
