using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using SyriRex.Interfaces;
using SyriRex.ViewModels;
using Xamarin.Forms;

namespace SyriRex.Services
{
  /// <summary>
  /// Navigates the application's main NavigationPage and the popup stack. A page that is pushed or
  /// made root gets its parameter through its view model's OnNavigated.
  /// </summary>
  public class Navigation : NotifyPropertyChangedBase, Interfaces.INavigation
  {
    private readonly IPopupNavigation _popupNavigation;
    private bool _isNavigating;

    public Navigation(IPopupNavigation popupNavigation)
    {
      _popupNavigation = popupNavigation;
    }

    public bool IsNavigating
    {
      get => _isNavigating;
      set => SetProperty(ref _isNavigating, value);
    }

    private static Xamarin.Forms.INavigation PageNavigation => Application.Current.MainPage.Navigation;

    public void SubscribeToIsChanged(Action<object, PropertyChangedEventArgs> method)
    {
      PropertyChanged += (sender, e) => method(sender, e);
    }

    public Task<Page> PopAsync() => Navigate(() => PageNavigation.PopAsync());

    public Task PushAsync(Page page, object parameter = null) => Navigate(async () =>
    {
      await PageNavigation.PushAsync(page);
      await NotifyNavigated(page, parameter);
      return page;
    });

    public Task PopToRootAsync() => Navigate(async () =>
    {
      await PageNavigation.PopToRootAsync();
      return PageNavigation.NavigationStack.FirstOrDefault();
    });

    /// <summary>
    /// Pops until the last page of type T is on top; null, and nothing popped, when none is on the
    /// stack.
    /// </summary>
    public Task<Page> PopTo<T>() => Navigate(async () =>
    {
      var page = PageNavigation.NavigationStack.LastOrDefault(p => p is T);
      while (page != null && PageNavigation.NavigationStack.Last() != page)
      {
        await PageNavigation.PopAsync();
      }
      return page;
    });

    public Task PushPopupAsync(PopupPage page) => Navigate(async () =>
    {
      await _popupNavigation.PushAsync(page);
      return (Page)page;
    });

    public Task PopPopupAsync() => Navigate(async () =>
    {
      await _popupNavigation.PopAsync();
      return (Page)null;
    });

    public void RemovePage(Page page)
    {
      PageNavigation.RemovePage(page);
    }

    public void ReplaceRoot(Page page, object parameter = null)
    {
      Application.Current.MainPage = new NavigationPage(page);
      _ = NotifyNavigated(page, parameter);
    }

    private static Task NotifyNavigated(Page page, object parameter)
    {
      return (page.BindingContext as ViewModelBase)?.OnNavigated(parameter) ?? Task.CompletedTask;
    }

    /// <summary>
    /// IsNavigating holds while the navigation runs, and is cleared even when it fails.
    /// </summary>
    private async Task<Page> Navigate(Func<Task<Page>> navigation)
    {
      IsNavigating = true;
      try
      {
        return await navigation();
      }
      finally
      {
        IsNavigating = false;
      }
    }
  }
}
