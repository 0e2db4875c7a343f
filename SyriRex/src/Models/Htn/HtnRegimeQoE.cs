/*
 * Quality-of-evidence data for three and six months. Patient counts are held as text, while
 * reference counts are integers.
 */
using SyriRex.Shared.Enum;

namespace SyriRex.Models.Htn
{
  public class HtnRegimeQoE
  {
    public string ThreeMonthPatientCount { get; set; }
    public string SixMonthPatientCount { get; set; }
    public int ThreeMonthReferenceCount { get; set; }
    public int SixMonthReferenceCount { get; set; }
    public QualityOfEvidence ThreeMonthQoE { get; set; }
    public QualityOfEvidence SixMonthQoE { get; set; }
  }
}
