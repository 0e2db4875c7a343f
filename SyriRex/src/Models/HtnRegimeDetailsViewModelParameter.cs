/*
 * Data passed to regime details: the regime plus its id.
 */
using SyriRex.Models.Htn;

namespace SyriRex.Models
{
  public class HtnRegimeDetailsViewModelParameter
  {
    public HtnRegime Regime;
    public long RegimeId;
  }
}
