/*
 * Returns HTN regime groups plus an integer list whose type matches IntermediatePatientProfile on
 * GetHtnDetailsRequest.
 */
using System.Collections.Generic;
using SyriRex.Shared.Dto;

namespace SyriRex.Shared.Dto
{
    public class FindHtnTherapyResponse
    {
        public List<HtnRegimeGroupDto> RegimeGroups { get; set; }
        public List<int> IntermediatePatientProfile { get; set; }
    }
}
