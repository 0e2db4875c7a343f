/*
 * Code-behind for a PopupBaseView subclass whose constructor only loads its build-time-compiled
 * XAML layout.
 */
using SyriRex.Shared.Enum;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QualityOfEvidenceInfoView : PopupBaseView
    {
        public QualityOfEvidenceInfoView()
        {
            // Named XAML elements are null until this call creates them.
            InitializeComponent();
        }
    }
}
