/*
 * Holds one Hcv regime and its therapies, and works out the best therapy with HcvTherapyComparer.
 */
using System.Collections.Generic;
using SyriRex.Comparers;
using SyriRex.Extensions;
using SyriRex.Shared.Enum;
using SyriRex.ViewModels;

namespace SyriRex.Models.Hcv
{
  public class HcvRegime : NotifyPropertyChangedBase
  {
    private IReadOnlyList<HcvTherapyOverview> _therapies;

    public long Id { get; set; }
    public string Name { get; set; }
    public RegimeType Type { get; set; }

    public IReadOnlyList<HcvTherapyOverview> Therapies
    {
      get { return _therapies; }
      set
      {
        SetProperty(ref _therapies, value);
        // BestTherapy is computed, so replacing the list must notify its listeners as well.
        RaisePropertyChanged(nameof(BestTherapy));
      }
    }

    public bool IsNotLastItem { get; set; }

    /// <summary>
    /// Computed on every read with a new comparer. Nothing is cached between reads.
    /// </summary>
    public HcvTherapyOverview BestTherapy => Therapies.SelectMax(new HcvTherapyComparer());
  }
}
