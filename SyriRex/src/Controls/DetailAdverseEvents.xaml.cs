/*
 * A StackLayout control that holds a sequence of adverse events and a dosage as bindable
 * properties, so both can be set through data binding. The plain properties only read and write
 * the stored bindable values.
 */
using System.Collections.Generic;
using SyriRex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls
{
    public partial class DetailAdverseEvents : StackLayout
    {
        #region Properties

        public IEnumerable<AdverseEventModel> AdverseEvents
        {
            get { return (IEnumerable<AdverseEventModel>)GetValue(AdverseEventsProperty); }
            set { SetValue(AdverseEventsProperty, value); }
        }

        public DosageModel Dosage
        {
            get { return (DosageModel)GetValue(DosageProperty); }
            set { SetValue(DosageProperty, value); }
        }
        #endregion

        #region BindableProperties
        /// <summary>
        /// Registered one-way with a null default and no change callback, so setting it only stores
        /// the value and this class runs no logic of its own.
        /// </summary>
        public static readonly BindableProperty AdverseEventsProperty = BindableProperty.Create(nameof(AdverseEvents), typeof(IEnumerable<AdverseEventModel>), typeof(DetailAdverseEvents), default(IEnumerable<AdverseEventModel>), BindingMode.OneWay, null);

        public static readonly BindableProperty DosageProperty = BindableProperty.Create(nameof(Dosage), typeof(DosageModel), typeof(DetailAdverseEvents), default(DosageModel), BindingMode.OneWay, null);

        #endregion

        public DetailAdverseEvents()
        {
            // Builds the children declared in the XAML part of this partial class.
            InitializeComponent();
        }
    }
}
