using SyriRex.IoC;
using Xamarin.Forms;

namespace SyriRex
{
    /// <summary>
    /// AutoWireViewModel set to true on a page gives it the view model named after it, resolved from
    /// the container: AppInfoView gets SyriRex.ViewModels.AppInfoViewModel.
    /// </summary>
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutoWireViewModelProperty = BindableProperty.CreateAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), false, propertyChanged: OnAutoWireViewModelChanged);

        public static bool GetAutoWireViewModel(BindableObject bindable) => (bool)bindable.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(BindableObject bindable, bool value) => bindable.SetValue(AutoWireViewModelProperty, value);

        private static void OnAutoWireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bool)newValue)
            {
                return;
            }

            var viewModelType = typeof(ViewModelLocator).Assembly.GetType($"SyriRex.ViewModels.{bindable.GetType().Name}Model");
            bindable.BindingContext = AppContainer.Resolve(viewModelType);
        }
    }
}
