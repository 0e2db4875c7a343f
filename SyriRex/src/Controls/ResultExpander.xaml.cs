/*
 * Extends LazyExpander with four one-way bindable properties for a result row: a formatted header
 * title, a plain subheader, and separate views for the collapsed and expanded states. Each CLR
 * property only reads or writes its BindableProperty, so bindings, styles and direct assignment
 * share one stored value.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SyriRex.Extensions;

namespace SyriRex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultExpander : LazyExpander
    {
        /// <summary>
        /// The default is null, so an unset title yields null rather than an empty FormattedString.
        /// </summary>
        public static readonly BindableProperty HeaderTitleProperty = BindableProperty.Create(nameof(HeaderTitle), typeof(FormattedString), typeof(ResultExpander), default(FormattedString), BindingMode.OneWay);
        public static readonly BindableProperty SubHeaderProperty = BindableProperty.Create(nameof(SubHeader), typeof(string), typeof(ResultExpander), default(string), BindingMode.OneWay);
        /// <summary>
        /// These are single View instances, not templates, so each expander holds one concrete view
        /// per state.
        /// </summary>
        public static readonly BindableProperty ResultCollapsedContentProperty = BindableProperty.Create(nameof(ResultCollapsedContent), typeof(View), typeof(ResultExpander), default, BindingMode.OneWay);
        public static readonly BindableProperty ResultExpandedContentProperty = BindableProperty.Create(nameof(ResultExpandedContent), typeof(View), typeof(ResultExpander), default, BindingMode.OneWay);

        #region Result Expander Properties
        public FormattedString HeaderTitle { get { return (FormattedString)GetValue(HeaderTitleProperty); } set { SetValue(HeaderTitleProperty, value); } }
        
        public string SubHeader { get { return (string)GetValue(SubHeaderProperty); } set { SetValue(SubHeaderProperty, value); } }

        public View ResultCollapsedContent { get { return (View)GetValue(ResultCollapsedContentProperty); } set { SetValue(ResultCollapsedContentProperty, value); } }

        public View ResultExpandedContent { get { return (View)GetValue(ResultExpandedContentProperty); } set { SetValue(ResultExpandedContentProperty, value); } }
        #endregion

        public ResultExpander()
        {
            // Loads the markup that the XamlCompilation attribute compiles at build time.
            InitializeComponent();
        }
    }
}
