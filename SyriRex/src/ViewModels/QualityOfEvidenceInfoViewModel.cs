/*
 * Backs an info popup whose extra command logs the user action, closes the popup and then pushes
 * the methodology page. That command is disabled while navigation runs, and its state is refreshed
 * through the navigation subscription set up in the base class.
 */
using AsyncAwaitBestPractices.MVVM;
using System;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Services;
using SyriRex.Views;

namespace SyriRex.ViewModels
{
    public class QualityOfEvidenceInfoViewModel : PopupViewModel
    {
        private readonly ILogger _logger;

        public IAsyncCommand RedirectMethodologyCommand { get; private set; }

        public QualityOfEvidenceInfoViewModel(INavigation navigation, ILogger logger) : base(navigation)
        {
            _logger = logger;
            RedirectMethodologyCommand = new AsyncCommand(RedirectMethodology, CanNavigate);
        }

        private async Task RedirectMethodology()
        {
            await _logger.LogUserActivity(nameof(QualityOfEvidenceInfoViewModel), $"Navigating to {nameof(MethodologyView)}");

            var view = new MethodologyView();
            // Order matters: the popup is popped first, then the page is pushed onto the regular
            // stack.
            await _navigation.PopPopupAsync();
            await _navigation.PushAsync(view);
        }

        /// <summary>
        /// Replaces PopupViewModel's override, so CloseCommand is not re-raised on navigation
        /// changes; it has no can-execute check in any case.
        /// </summary>
        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RedirectMethodologyCommand?.RaiseCanExecuteChanged();
        }
    }
}
