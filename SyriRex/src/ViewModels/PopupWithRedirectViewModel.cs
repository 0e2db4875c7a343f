/*
 * View model for a popup that links to the methodology page. Its one command closes the current
 * popup, then pushes a new methodology page with no parameter, and it is guarded by the base
 * class's CanNavigate.
 */
using AsyncAwaitBestPractices.MVVM;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Models;
using SyriRex.Resources;
using SyriRex.Shared.Request;
using SyriRex.ViewModels;
using SyriRex.Views;
using Xamarin.Forms.Internals;

namespace SyriRex.ViewModels
{
    public class PopupWithRedirectViewModel : PopupViewModel
    {
        public IAsyncCommand RedirectMethodologyCommand { get; private set; }

        public PopupWithRedirectViewModel(INavigation navigation) : base(navigation)
        {
            RedirectMethodologyCommand = new AsyncCommand(RedirectMethodology, CanNavigate);
        }

        async Task RedirectMethodology()
        {
            MethodologyView methodologyView = new MethodologyView();
            // The popup is dismissed first, so the methodology page is pushed onto the regular
            // stack without the popup left above it.
            await _navigation.PopPopupAsync();
            await _navigation.PushAsync(methodologyView, null);
        }


        protected override void InvalidateCommands(object sender, PropertyChangedEventArgs e)
        {
            RedirectMethodologyCommand?.RaiseCanExecuteChanged();
        }

    }
}
