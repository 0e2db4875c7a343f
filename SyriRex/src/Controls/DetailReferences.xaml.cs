/*
 * A StackLayout control, built from its markup, that exposes a bindable list of Reference items
 * for a page to set or bind.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SyriRex.Models;

namespace SyriRex.Controls
{
    public partial class DetailReferences : StackLayout
    {
        /// <summary>
        /// Registered with no default value or change callback, so the list starts as null and
        /// setting it runs no extra logic here.
        /// </summary>
        public static readonly BindableProperty ReferencesProperty =
            BindableProperty.Create(nameof(References),
                                    typeof(List<Reference>),
                                    typeof(DetailReferences));

        public DetailReferences()
        {
            InitializeComponent();
        }

        public List<Reference> References
        {
            get { return (List<Reference>)GetValue(ReferencesProperty); }
            set { SetValue(ReferencesProperty, value); }
        }
    }
}
