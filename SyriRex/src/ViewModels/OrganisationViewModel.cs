/*
 * A minimal view model for the organisation page: it passes navigation to the base class and has
 * no commands to re-evaluate.
 */
using System.ComponentModel;
using SyriRex.Interfaces;

namespace SyriRex.ViewModels
{
    class OrganisationViewModel : ViewModelBase
    {
        public OrganisationViewModel(INavigation navigation) : base(navigation)
        {

        }

        protected override void InvalidateCommands(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
