/*
 * Returns HCV regime groups plus an integer list whose type matches IntermediatePatientProfile on
 * GetHcvDetailsRequest.
 */
using System.Collections.Generic;
using SyriRex.Shared.Dto;

namespace SyriRex.Shared.Dto
{
    public class FindHcvTherapyResponse
    {
        public List<HcvRegimeGroupDto> RegimeGroups { get; set; }
        public List<int> IntermediatePatientProfile { get; set; }
    }
}
