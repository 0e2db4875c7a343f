/*
 * View model for the contact page; it adds no state or commands to the base class.
 */
using SyriRex.Interfaces;

namespace SyriRex.ViewModels
{
    internal class ContactViewModel : ViewModelBase
    {
        public ContactViewModel(INavigation navigation) : base(navigation)
        {
        }

        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
    }
}
