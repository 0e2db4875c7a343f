/*
 * Defines a NotificationExpander subtype whose constructor only calls InitializeComponent.
 */
namespace SyriRex.Controls
{
    public partial class HbvWarningExpander : NotificationExpander
    {
        public HbvWarningExpander()
        {
            InitializeComponent();
        }
    }
}
