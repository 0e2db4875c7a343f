/*
 * Base for popup screens. It supplies a close command that pops the current popup. SelectViewModel
 * calls Close after saving and keeps this class's InvalidateCommands refresh; two other subclasses
 * replace it.
 */
using AsyncAwaitBestPractices.MVVM;
using System;
using System.Threading.Tasks;
using SyriRex.Interfaces;

namespace SyriRex.ViewModels
{
    public class PopupViewModel : ViewModelBase
    {
        public IAsyncCommand CloseCommand { get; private set; }

        public PopupViewModel(INavigation navigation) : base(navigation)
        {
            // There is no can-execute check, so closing stays possible even while navigating.
            CloseCommand = new AsyncCommand(Close);
        }

        protected async Task Close()
        {
            await _navigation.PopPopupAsync();
        }

        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            CloseCommand?.RaiseCanExecuteChanged();
        }
    }
}
