/*
 * Data passed to the Htn details screen: regime, step, profile answers and control type.
 */
using System.Collections.Generic;
using SyriRex.Enums;
using SyriRex.Models.Htn;

namespace SyriRex.Models
{
  public class HtnDetailsViewModelParameter
  {
    public HtnRegime Regime;
    public HtnResultStepModel RegimeStep;
    public List<int> IntermediatePatientProfile;
    public BloodPressureControlType BloodPressureControlType;
  }
}
