/*
 * Drives the patient profile questionnaire. OnNavigated loads the domain's question template and
 * maps it to option models. Select opens a popup for one question, and Search packs the chosen
 * answers into a profile and pushes the matching results view. When the popup saves, its
 * SelectionChanged event calls RefreshViewModel, which updates the question's text, the warning
 * flags, the acute infection lock and Search's enabled state. ProfileOptions is the state every
 * check reads; it stays null until OnNavigated finishes, and the helpers treat null as no warning
 * and not searchable.
 */
using Autofac;
using Polly;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SyriRex.Interfaces;
using SyriRex.Models;
using SyriRex.Resources;
using SyriRex.Services;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;
using SyriRex.Shared.Request;
using SyriRex.Views;
using Xamarin.Essentials;
using AsyncCommand = AsyncAwaitBestPractices.MVVM.AsyncCommand;
using AsyncCommandT = AsyncAwaitBestPractices.MVVM.AsyncCommand<SyriRex.Models.ProfileOptionModel, SyriRex.Models.ProfileOptionModel>;
using IAsyncCommand = AsyncAwaitBestPractices.MVVM.IAsyncCommand;
using IAsyncCommandT = AsyncAwaitBestPractices.MVVM.IAsyncCommand<SyriRex.Models.ProfileOptionModel>;

namespace SyriRex.ViewModels
{
    internal class PatientProfileViewModel : ViewModelBase
    {
        private readonly IPatientProfileService _patientProfileService;
        private readonly TranslateExtension _translateExtension;
        private string _domainName;
        /// <summary>
        /// Chooses which results view Search pushes; it is set from the navigation parameter in
        /// OnNavigated.
        /// </summary>
        private Domain _domain;

        #region Variables
        private IReadOnlyList<ProfileOptionModel> _profileOptions;
        /// <summary>
        /// These two flags only ever become true, when a matching question is opened; nothing in
        /// this class resets them.
        /// </summary>
        private bool _triggeredHtnEtiologyInfo;
        private bool _triggeredHtnComorbidityInfo;
        /// <summary>
        /// Records that AcuteInfectionSpecialCase locked the two questions. Because of it, the
        /// unlock runs once, on the first refresh after the note stops applying, rather than on
        /// every refresh.
        /// </summary>
        private bool _acuteInfectionSpecialCaseIsActive;

        #endregion

        #region Properties
        /// <summary>
        /// Title has no setter, so the DomainName setter raises its change by hand.
        /// </summary>
        public string Title => AppResources.PatientProfile + " " + DomainName;
        public string DomainName
        {
            get => _domainName;
            set
            {
                SetProperty(ref _domainName, value);
                RaisePropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// Recomputed from the current selections on each read; RefreshViewModel raises the change
        /// after every saved popup.
        /// </summary>
        public bool HbvWarningIsVisible => ProfileTriggersWarning(ProfileOptionNoticeType.Hbv);
        
        public bool AcuteInfectionInfoIsVisible => ProfileTriggersWarning(ProfileOptionNoticeType.AcuteInfection);

        public bool HtnEtiologyInfoIsVisible => _triggeredHtnEtiologyInfo;
        public bool HtnComorbidityInfoIsVisible => _triggeredHtnComorbidityInfo;

        /// <summary>
        /// Used for patient profile questions for HTN etiology, comorbidities, hepatits and acute infection to determine if the options are usable.
        /// </summary>
        public IReadOnlyList<ProfileOptionModel> ProfileOptions
        {
            get => _profileOptions;
            set 
            { 
                SetProperty(ref _profileOptions, value);
                RaisePropertyChanged(nameof(HtnEtiologyInfoIsVisible));
            }
        }
        #endregion

        /// <summary>
        /// Runs after a popup saves its answers. The special case runs after the two warning raises
        /// and raises the HBV one again itself, since it may clear HBV answers. Search's state is
        /// re-checked last, on the final selections.
        /// </summary>
        private void RefreshViewModel(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            (sender as SelectViewModel)?.ProfileOptionModel.RefreshDisplayText(sender, e);
            RaisePropertyChanged(nameof(HbvWarningIsVisible));
            RaisePropertyChanged(nameof(AcuteInfectionInfoIsVisible));
            AcuteInfectionSpecialCase(sender, e);
            SearchCommand.RaiseCanExecuteChanged();
        }

        public IAsyncCommand SearchCommand { get; private set; }

        public IAsyncCommandT SelectCommand { get; private set; }

        public ICommand SetOptionCommand { get; private set; }

        public PatientProfileViewModel(INavigation navigation, IPatientProfileService patientProfileService) : base(navigation)
        {
            _patientProfileService = patientProfileService;

            _translateExtension = new TranslateExtension();
            SearchCommand = new AsyncCommand(Search, CanSearch);
            SelectCommand = new AsyncCommandT(Select, CanSelect);
        }

        /// <summary>
        /// Called through the navigation subscription made in the base constructor, so both
        /// commands re-check IsNavigating whenever navigation state changes. The null-conditional
        /// calls allow for a notification arriving before this constructor assigns the commands.
        /// </summary>
        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SelectCommand?.RaiseCanExecuteChanged();
            SearchCommand?.RaiseCanExecuteChanged();
        }

        private bool CanSelect(ProfileOptionModel model)
        {
            // model must be non-null. A disabled question or a running navigation keeps its popup
            // from opening.
            return model.IsEnabled && !_navigation.IsNavigating;
        }

        private async Task Select(ProfileOptionModel profileOption)
        {
            // Relies on the popup's BindingContext being a SelectViewModel; otherwise context is
            // null and Initialize throws.
            var popup = new SelectView();
            var context = popup.BindingContext as SelectViewModel;

            context.Initialize(profileOption);
            // Marks the question as open while its popup shows. The Disappearing handler clears
            // the mark however the popup closes.
            profileOption.Selected = true;
            // A handler is attached for each popup. SelectionChanged fires only when that popup
            // writes its answers back, which then refreshes this view model.
            context.SelectionChanged += RefreshViewModel;
            popup.Disappearing += (sender, e) =>
            {
                profileOption.Selected = false;
            };

            // Opening an HTN etiology or comorbidity question shows its info note from then on.
            if (profileOption.NoticeType == ProfileCategoryNoticeType.HtnEtiologyInfo)
            {
                _triggeredHtnEtiologyInfo = true;
                RaisePropertyChanged(nameof(HtnEtiologyInfoIsVisible));
            }
            else if (profileOption.NoticeType == ProfileCategoryNoticeType.HtnComorbidityInfo)
            {
                _triggeredHtnComorbidityInfo = true;
                RaisePropertyChanged(nameof(HtnComorbidityInfoIsVisible));
            }

            await _navigation.PushPopupAsync(popup);
        }

        private async Task Search()
        {
            // Each entry pairs a question Id with the Ids of its selected answers. For example,
            // question 3 with answers 31 and 33 ticked gives (3, [31, 33]), and an unanswered
            // question gives its Id with an empty list. ProfileOptions must already be loaded.
            var model = ProfileOptions.Select(o => (o.Id, o.OptionItems.Where(oi => oi.Selected == true).Select(oi => oi.Id).ToList())).ToList();

            // Only these two domains have a results view; for any other domain Search does
            // nothing.
            switch (_domain)
            {
                case Domain.HepatitisC:
                    HcvResultsView hcvResultView = new HcvResultsView();
                    await _navigation.PushAsync(hcvResultView, new PatientProfile(model));
                    break;
                case Domain.Hypertension:

                    HtnResultsView htnResultsView = new HtnResultsView();

                    await _navigation.PushAsync(htnResultsView, new PatientProfile(model));
                    break;
            }
        }

        /// <summary>
        /// Search is allowed only when the options are loaded, no navigation is running, and every
        /// Single question either has an answer or is disabled. A null list counts
        /// as not searchable.
        /// </summary>
        private bool CanSearch(object arg)
        {
            // All over an empty list is true, so a template with no questions can be searched once
            // navigation is idle. Questions of any type other than Single never block.
            if (!(ProfileOptions?.All(o =>
            {
                if (o.Type == SelectType.Single && !o.OptionItems.Any(optionItem => optionItem.Selected == true))
                {
                    // An unanswered Single question blocks only while it is enabled. For example,
                    // once the special case has cleared and disabled the HBV question, that
                    // question no longer blocks.
                    return !o.IsEnabled;
                }
                return true;
            }) ?? false) || _navigation.IsNavigating)
            {
                return false;
            }

            return true;
        }

        public override async Task OnNavigated(object parameter)
        {
            // Parameters of any other type are ignored, which leaves the options null and Search
            // disabled.
            if (parameter is PatientProfileViewModelParameter profileParameter)
            {
                DomainName = _translateExtension.Translate(profileParameter.DomainName);

                _domain = profileParameter.Domain;
                // Template categories become questions and their options become answers, with
                // names translated. Selected is not set here, so each answer starts at its
                // default.
                var template = await _patientProfileService.GetPatientProfileTemplate(profileParameter.Domain);
                ProfileOptions = template.ProfileCategories.Select(o => new ProfileOptionModel
                {
                    Name = _translateExtension.Translate(o.Name),
                    Id = o.Id,
                    Type = o.Type,
                    NoticeType = o.NoticeType,
                    OptionItems = o.Options.Select(optionItem => new ProfileOptionItemModel
                    {
                        Id = optionItem.Id,
                        Name = _translateExtension.Translate(optionItem.Name),
                        Warning = optionItem.Warning,
                        IsEnabled = optionItem.IsEnabled
                    }).ToList()
                }).ToList();
            }
        }

        # region Helpers
        private bool ProfileTriggersWarning(ProfileOptionNoticeType warning)
        {
            // True when any selected answer carries the given notice. A null option list or answer
            // list counts as none, and a null Selected counts as unselected through == true.
            return ProfileOptions?.Any(o => o.OptionItems?.Any(i => i.Warning == warning && i.Selected == true) ?? false) ?? false;
        }

        /// <summary>
        ///  When an answer carrying the acute infection note is selected, the acute infection question is fixed to its matching answer,
        ///  the hbv answers are cleared and both questions are disabled until the note no longer applies.
        /// </summary>
        private void AcuteInfectionSpecialCase(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Questions are found by fixed Ids. If either one is absent, its part of the lock and
            // unlock below is skipped.
            var acuteInfectionOption = ProfileOptions.FirstOrDefault(o => o.Id == 10L);
            var hbvInfectionOption = ProfileOptions.FirstOrDefault(o => o.Id == 12L);

            // Example: confirming an answer that carries the AcuteInfection notice locks both
            // questions and sets the flag. Deselecting it on a later confirm unlocks both, clears
            // the acute infection answers and resets the flag, while the HBV answers stay cleared.
            if (ProfileTriggersWarning(ProfileOptionNoticeType.AcuteInfection))
            {
                if (acuteInfectionOption != null)
                {
                    acuteInfectionOption.OptionItems.ForEach(o =>
                    {
                        // Selects exactly the answer with Id 11 and clears all the others.
                        o.Selected = o.Id == 11L;
                    });
                    acuteInfectionOption.IsEnabled = false;
                }
                if (hbvInfectionOption != null)
                {
                    hbvInfectionOption.OptionItems.ForEach(o =>
                    {
                        o.Selected = false;
                    });
                    hbvInfectionOption.IsEnabled = false;
                }
                _acuteInfectionSpecialCaseIsActive = true;
            }
            else if (_acuteInfectionSpecialCaseIsActive)
            {
                if (acuteInfectionOption != null)
                {
                    acuteInfectionOption.IsEnabled = true;
                    acuteInfectionOption.OptionItems.ForEach(o => o.Selected = false);
                }
                if (hbvInfectionOption != null)
                {
                    hbvInfectionOption.IsEnabled = true;
                }
                _acuteInfectionSpecialCaseIsActive = false;
            }

            // The lock and unlock change selections directly, outside any popup, so both
            // questions' display text is refreshed here.
            acuteInfectionOption?.RefreshDisplayText(sender, e);
            hbvInfectionOption?.RefreshDisplayText(sender, e);
            RaisePropertyChanged(nameof(HbvWarningIsVisible));
        }
        #endregion
    }
}
