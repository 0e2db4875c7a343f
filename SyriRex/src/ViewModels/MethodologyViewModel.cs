/*
 * A minimal view model for the methodology page: it passes navigation to the base class and has no
 * commands to re-evaluate.
 */
using System.ComponentModel;
using SyriRex.Interfaces;

namespace SyriRex.ViewModels
{
    class MethodologyViewModel : ViewModelBase
    {
        public MethodologyViewModel(INavigation navigation) : base(navigation)
        {
        }

        protected override void InvalidateCommands(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
