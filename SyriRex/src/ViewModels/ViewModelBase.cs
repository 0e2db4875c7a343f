/*
 * Common base for view models. It keeps the navigation service, subscribes InvalidateCommands to
 * its change notifications in the constructor, and supplies commands that return to the start page
 * or the menu. Subclasses must implement InvalidateCommands, which can run as soon as the
 * subscription exists. They may override OnNavigated to load data when their page is shown.
 */
using AsyncAwaitBestPractices.MVVM;
using Rg.Plugins.Popup.Pages;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Models;
using SyriRex.Resources;
using SyriRex.Views;

namespace SyriRex.ViewModels
{
    public abstract class ViewModelBase : NotifyPropertyChangedBase
    {
        protected readonly INavigation _navigation;

        public IAsyncCommand NavigateToStartCommand { get; set; }

        public IAsyncCommand NavigateToMenuCommand { get; set; }

        public ViewModelBase(INavigation navigation)
        {
            _navigation = navigation;

            // The subscription is made before any command exists, including those of subclasses,
            // so InvalidateCommands overrides must allow for null commands.
            _navigation.SubscribeToIsChanged(InvalidateCommands);

            NavigateToStartCommand = new AsyncCommand(NavigateToStart, CanNavigateToStart);
            NavigateToMenuCommand = new AsyncCommand(NavigateToMenu, CanNavigateToMenu);
        }

        private async Task NavigateToStart()
        {
            await _navigation.PopToRootAsync();
        }

        private async Task NavigateToMenu()
        {
            // Pops back to a menu page already on the stack; when PopTo returns null, a new menu
            // page is pushed instead.
            var view = await _navigation.PopTo<MenuView>();

            if (view == null)
            {
                MenuView menuView = new MenuView();
                await _navigation.PushAsync(menuView);
            }
        }

        private bool CanNavigateToStart(object arg)
        {
            // The start command is disabled only on ChooseDomainViewModel and the menu command
            // only on MenuViewModel; neither checks IsNavigating.
            return !(this is ChooseDomainViewModel);
        }

        private bool CanNavigateToMenu(object arg)
        {
            return !(this is MenuViewModel);
        }

        public virtual Task OnNavigated(object parameter = null)
        {
            return Task.CompletedTask;
        }

        protected abstract void InvalidateCommands(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// Shared can-execute for subclass commands that must wait until navigation finishes.
        /// </summary>
        protected virtual bool CanNavigate(object arg)
        {
            return !_navigation.IsNavigating;
        }        
    }
}
