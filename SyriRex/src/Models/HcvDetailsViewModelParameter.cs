/*
 * Data passed to the Hcv details screen: the chosen therapy and the profile answers.
 */
using System.Collections.Generic;
using SyriRex.Models.Hcv;

namespace SyriRex.Models
{
  public class HcvDetailsViewModelParameter
  {
    public List<int> IntermediatePatientProfile;
    public HcvTherapyOverview Therapy;
  }
}
