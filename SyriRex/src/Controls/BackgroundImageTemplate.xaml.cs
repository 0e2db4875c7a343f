/*
 * Code-behind for a compiled XAML view that builds its markup when it is constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BackgroundImageTemplate : ContentView
    {
        /// <summary>
        /// Always returns the same file name and has no setter.
        /// </summary>
        public string BackgroundImage { get { return "Background.png"; } }
        public BackgroundImageTemplate()
        {
            InitializeComponent();
        }
    }
}
