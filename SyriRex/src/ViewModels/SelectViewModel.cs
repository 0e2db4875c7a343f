/*
 * Backs the popup for picking the answers to one profile question. Initialize copies the
 * question's answers into Options, so taps change only the copies. Confirm writes the copies back
 * by position into the original answers, raises SelectionChanged and closes the popup. For Single
 * questions a tap selects only that answer and confirms at once; for other types taps toggle
 * answers until the confirm command is used. Initialize must run before any command, since the
 * handlers read both lists.
 */
using AsyncAwaitBestPractices.MVVM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SyriRex.Interfaces;
using SyriRex.Models;

namespace SyriRex.ViewModels
{
    public class SelectViewModel : PopupViewModel
    {
        #region Variables

        private string _title;

        private List<ProfileOptionItemModel> _options;
        /// <summary>
        /// The question's own answer list. SaveValues writes into it index by index, so it must
        /// match Options in length and order.
        /// </summary>
        private List<ProfileOptionItemModel> _optionsReference;

        private Shared.Enum.SelectType _type;

        #endregion

        #region Properties

        /// <summary>
        /// Raised only from SaveValues, after the write-back, so listeners read the saved
        /// selections.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler SelectionChanged;

        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public ProfileOptionModel ProfileOptionModel { get; set; }
        public List<ProfileOptionItemModel> Options 
        { 
            get => _options;
            set
            {
                SetProperty(ref _options, value);
                ConfirmCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged(nameof(LastOptionIsSelected));
            }
        }
        /// <summary>
        /// False for a null or empty list as well as for an unselected last answer.
        /// </summary>
        public bool LastOptionIsSelected => Options?.LastOrDefault()?.Selected == true;
        public Shared.Enum.SelectType Type 
        { 
            get => _type;
            set
            {
                SetProperty(ref _type, value);
                ConfirmCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        public IAsyncCommand ConfirmCommand { get; private set; }

        public ICommand OptionTappedCommand { get; private set; }

        public SelectViewModel(INavigation navigation) : base(navigation)
        {
            ConfirmCommand = new AsyncCommand(Confirm, CanConfirm);
            OptionTappedCommand = new AsyncCommand<ProfileOptionItemModel, ProfileOptionItemModel>(OptionTapped, CanTapOption);
        }

        public void Initialize(ProfileOptionModel profileOption)
        {
            Title = profileOption.Name;
            // The copies do not carry Warning, so warnings are read only from the original
            // answers.
            Options = profileOption.OptionItems.Select(oi => new ProfileOptionItemModel() { Id = oi.Id, Name = oi.Name, Selected = oi.Selected, IsEnabled = oi.IsEnabled }).ToList();
            _optionsReference = profileOption.OptionItems;
            Type = profileOption.Type;
            ProfileOptionModel = profileOption;
        }

        private void SaveValues()
        {
            for (int i = 0; i < _optionsReference.Count; i++)
            {
                // Options was built from _optionsReference in the same order, so index i refers to
                // the same answer in both lists.
                _optionsReference[i].Selected = Options[i].Selected;
            }
            SelectionChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Options)));
        }

        private async Task Confirm()
        {
            SaveValues();
            await Close();
        }

        private bool CanConfirm(object arg)
        {
            if (Type == Shared.Enum.SelectType.Single)
            {
                // A Single question can be confirmed only with an answer chosen and no navigation
                // running; other types can confirm with nothing selected.
                return Options?.Any(o => o.Selected == true) == true && !_navigation.IsNavigating;
            }
            return true;
        }

        private bool CanTapOption(ProfileOptionItemModel option)
        {
            return option.IsEnabled;
        }

        private async Task OptionTapped(ProfileOptionItemModel tappedOption)
        {
            if (Type == Shared.Enum.SelectType.Single)
            {
                foreach (var option in Options)
                {
                    option.Selected = false;
                }
            }
            // Toggles, treating null as false. For Single, the loop above has already cleared the
            // tapped answer, so tapping the chosen answer again leaves it selected rather than
            // clearing it.
            tappedOption.Selected = !(tappedOption.Selected == true);

            if (Type == Shared.Enum.SelectType.Single)
            {
                // Single questions save and close right after the tap.
                await Confirm();
            }
            else
            {
                ConfirmCommand.RaiseCanExecuteChanged();
            }

            RaisePropertyChanged(nameof(LastOptionIsSelected));
        }


        protected override void InvalidateCommands(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Keeps PopupViewModel's CloseCommand refresh and adds the confirm command's.
            base.InvalidateCommands(sender, e);
            ConfirmCommand?.RaiseCanExecuteChanged();
        }
    }
}
