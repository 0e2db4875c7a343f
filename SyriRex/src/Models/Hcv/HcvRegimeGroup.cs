/*
 * Groups regimes under a name and gives the group's best therapy, taken from the best therapy of
 * each regime.
 */
using System.Collections.Generic;
using System.Linq;
using SyriRex.Comparers;
using SyriRex.Extensions;
using SyriRex.ViewModels;

namespace SyriRex.Models.Hcv
{
  public class HcvRegimeGroup : NotifyPropertyChangedBase
  {
    private string _name;
    private IReadOnlyList<HcvRegime> _regimes;

    public string Name
    {
      get { return _name; }
      set { SetProperty(ref _name, value); }
    }

    public IReadOnlyList<HcvRegime> Regimes
    { 
      get { return _regimes; }
      set
      {
        SetProperty(ref _regimes, value);
        // The group's best therapy depends on the list, so listeners are told to re-read it.
        RaisePropertyChanged(nameof(BestTherapy));
      }
    }

    /// <summary>
    /// Two-level pick: each regime's own maximum first, then the maximum of those, using the same
    /// comparer both times.
    /// </summary>
    public HcvTherapyOverview BestTherapy => Regimes.Select(r => r.BestTherapy).SelectMax(new HcvTherapyComparer());

    public int SortOrder { get; set; }
  }
}
