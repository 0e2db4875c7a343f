/*
 * View model for the disclaimer page; it adds no state or commands to the base class.
 */
using SyriRex.Interfaces;

namespace SyriRex.ViewModels
{
    internal class DisclaimerViewModel : ViewModelBase
    {
        public DisclaimerViewModel(INavigation navigation) : base(navigation)
        {
        }

        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
    }
}
