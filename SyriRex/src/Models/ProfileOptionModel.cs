/*
 * A profile question with its answer items. It derives display text and a placeholder flag from
 * the item selections, the enabled state and the select type. The derived values are not stored,
 * so every setter that affects them raises their notifications by hand. Item changes reach them
 * only through RefreshDisplayText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyriRex.Resources;
using SyriRex.Shared.Enum;
using SyriRex.ViewModels;

namespace SyriRex.Models
{
  public class ProfileOptionModel : NotifyPropertyChangedBase
  {
    private string _name;
    private SelectType _type;
    private bool _selected;
    private long _id;
    /// <summary>
    /// Enabled by default, so an empty option shows a select prompt rather than "not applicable".
    /// </summary>
    private bool _isEnabled = true;
    private List<ProfileOptionItemModel> _profileOptions;
    private ProfileCategoryNoticeType _noticeType;

    public List<ProfileOptionItemModel> OptionItems
    {
      get { return _profileOptions; }
      // Replacing the list raises no notifications for the derived texts and does not hook any
      // item.
      set { SetProperty(ref _profileOptions, value); }
    }

    /// <summary>
    /// Its signature matches PropertyChangedEventHandler, so it can be attached to item events. It
    /// ignores sender and args and re-raises the three derived properties.
    /// </summary>
    public void RefreshDisplayText(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      RaisePropertyChanged(nameof(DisplayText));
      RaisePropertyChanged(nameof(SelectedText));
      RaisePropertyChanged(nameof(DisplayTextIsPlaceholder));
    }

    public string Name
    {
      get { return _name; }
      set
      {
        SetProperty(ref _name, value);
        RaisePropertyChanged(nameof(DisplayText));
      }
    }

    public bool IsEnabled
    {
      get { return _isEnabled; }
      set
      {
        SetProperty(ref _isEnabled, value);
        RaisePropertyChanged(nameof(DisplayText));
        RaisePropertyChanged(nameof(DisplayTextIsPlaceholder));
      }
    }

    public long Id
    {
      get { return _id; }
      set { SetProperty(ref _id, value); }
    }

    public string SelectedText
    {
      get
      {
        // A null list, an empty list, and items that are all false or null give null. That null
        // drives the placeholder logic.
        if (!(OptionItems?.Any(o => o.Selected == true) ?? false))
        {
          return null;
        }

        // Joins the names of items whose Selected is true, in list order. For example, A(true),
        // B(null), C(true) gives "A, C".
        return string.Join(", ", OptionItems?.Where(o => o.Selected == true).Select(o => o.Name));
      }
    }

    /// <summary>
    /// Selections win. Otherwise an enabled option shows SelectOne for Single and SelectMultiple
    /// for any other type, and a disabled one shows NotApplicable. A disabled option with
    /// selections still shows them.
    /// </summary>
    public string DisplayText => SelectedText ?? (IsEnabled ? Type != SelectType.Single ? AppResources.SelectMultiple : AppResources.SelectOne : AppResources.NotApplicable);

    /// <summary>
    /// The model's own flag, separate from the item selections that drive SelectedText.
    /// </summary>
    public bool Selected
    {
      get { return _selected; }
      set { SetProperty(ref _selected, value); }
    }

    /// <summary>
    /// True only when nothing is selected and the option is enabled. A disabled option's
    /// NotApplicable text is not a placeholder.
    /// </summary>
    public bool DisplayTextIsPlaceholder => SelectedText is null && IsEnabled;

    public SelectType Type
    {
      get { return _type; }
      set
      {
        SetProperty(ref _type, value);
        RaisePropertyChanged(nameof(DisplayText));
      }
    }

    public ProfileCategoryNoticeType NoticeType
    {
      get { return _noticeType; }
      set { SetProperty(ref _noticeType, value); }
    }
  }
}
