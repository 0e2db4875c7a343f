/*
 * StackLayout control, laid out in compiled XAML, that carries a bindable list of dosage models
 * through the Dosages property.
 */
using System.Collections.Generic;
using SyriRex.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailFixedDosages : StackLayout
    {
        /// <summary>
        /// Defaults to null and binds one way, so changes flow from the bound source into this
        /// control only.
        /// </summary>
        public static readonly BindableProperty DosagesProperty = BindableProperty.Create(
            propertyName: nameof(Dosages),
            returnType: typeof(List<DosageModel>),
            declaringType: typeof(DetailFixedDosages),
            defaultValue: null,
            defaultBindingMode: BindingMode.OneWay);

        public List<DosageModel> Dosages
        {
            get => (List<DosageModel>)GetValue(DosagesProperty);
            set => SetValue(DosagesProperty, value);
        }
        public DetailFixedDosages()
        {
            // Loads the children declared in the XAML.
            InitializeComponent();
        }
    }
}
