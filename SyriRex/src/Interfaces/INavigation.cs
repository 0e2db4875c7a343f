/*
 * Declares the app's navigation over Xamarin.Forms pages: stack push and pop, popping back to a
 * page type or to the root, Rg.Plugins.Popup popups, and replacing or removing pages. PushAsync
 * and ReplaceRoot take an optional parameter for the target page. An IsNavigating flag has a
 * change subscription.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;

namespace SyriRex.Interfaces
{
    public interface INavigation
    {
        /// <summary>
        /// Pops the current page off of the navigation stack.
        /// </summary>
        Task<Page> PopAsync();

        Task PushAsync(Page page, object parameter = null);

        Task PopToRootAsync();

        Task<Page> PopTo<T>();

        Task PushPopupAsync(PopupPage page);

        Task PopPopupAsync();

        void RemovePage(Page page);

        void ReplaceRoot(Page page, object parameter = null);

        bool IsNavigating { get; set; }

        void SubscribeToIsChanged(Action<object, PropertyChangedEventArgs> method);
    }
}
