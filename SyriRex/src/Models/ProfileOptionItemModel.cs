/*
 * One selectable answer inside a profile option. Every property raises change notifications except
 * Id.
 */
using SyriRex.Shared.Enum;
using SyriRex.ViewModels;

namespace SyriRex.Models
{
  public class ProfileOptionItemModel : NotifyPropertyChangedBase
  {
    /// <summary>
    /// Has three states. null means untouched, and ProfileOptionModel counts only true as selected.
    /// </summary>
    private bool? _selected = null;
    private string _name;
    private ProfileOptionNoticeType _warning;
    /// <summary>
    /// Defaults to false, so an item stays disabled until a caller sets it.
    /// </summary>
    private bool _isEnabled;

    public long Id { get; set; }

    public string Name
    {
      get { return _name; }
      set { SetProperty(ref _name, value); }
    }

    public bool? Selected
    {
      get { return _selected; }
      set { SetProperty(ref _selected, value); }
    }

    public ProfileOptionNoticeType Warning
    {
      get { return _warning; }
      set { SetProperty(ref _warning, value); }
    }

    public bool IsEnabled
    {
      get { return _isEnabled; }
      set { SetProperty(ref _isEnabled, value); }
    }
  }
}
