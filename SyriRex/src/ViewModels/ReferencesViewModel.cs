/*
 * Loads the reference list each time its page is navigated to and wraps each returned entry in a
 * Reference model for display. The list is replaced as a whole, which raises a single change
 * notification. There are no commands beyond the base ones, so InvalidateCommands does nothing.
 */
using AsyncAwaitBestPractices.MVVM;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Models;
using SyriRex.Shared.Dto;

namespace SyriRex.ViewModels
{
    internal class ReferencesViewModel : ViewModelBase
    {
        #region Variables

        private readonly IReferenceService _referenceService;
        private IReadOnlyList<Reference> _references;

        #endregion

        public IReadOnlyList<Reference> References { get => _references; set => SetProperty(ref _references, value); }

        public ReferencesViewModel(IReferenceService referenceService, INavigation navigation) : base(navigation)
        {
            _referenceService = referenceService;
        }

        public override async Task OnNavigated(object parameter = null)
        {
            var references = await _referenceService.GetReferences();
            // Reloads on every navigation. A failing service call passes its exception to the
            // caller of OnNavigated and leaves the old list in place.
            References = references.References.Select(r => new Reference(r)).ToList();
        }

        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }
    }
}
