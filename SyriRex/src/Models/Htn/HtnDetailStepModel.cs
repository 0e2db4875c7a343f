using System.Collections.Generic;
using System.Linq;
using SyriRex.Shared.Dto;

namespace SyriRex.Models.Htn
{
  /// <summary>
  /// Per-country cost and dosage detail for one regime step.
  /// </summary>
  public class HtnDetailStepModel
  {
    public HtnDetailStepModel(HtnRegimeStepDetailDto dto, Dictionary<string, int> doseKeyOrder)
    {
      Index = dto.Index;
      CountryCode = dto.CountryCode;
      Currency = dto.Currency;
      RegimeCostFourWeeks = dto.RegimeCostFourWeeks;
      RegimeCostOneYear = dto.RegimeCostOneYear;
      // Sorts dosages by the rank of their first medicine's name key; unknown keys and dosages
      // without doses rank 0 and come first.
      MedicinDosages = dto.MedicinDosages.OrderBy(m => m.MedicinDoses?.FirstOrDefault()?.NameKey is string key && doseKeyOrder.ContainsKey(key) ? doseKeyOrder[key] : 0).Select(d => new DosageModel(d, doseKeyOrder)).ToList();
    }

    public int Index { get; set; }
    public string CountryCode { get; set; }
    public string Currency { get; set; }
    public double RegimeCostFourWeeks { get; set; }
    public double RegimeCostOneYear { get; set; }
    public List<DosageModel> MedicinDosages { get; set; }
  }
}
