/*
 * Returns references, HTN step details and adverse events. Unlike the HCV dosage, the adverse
 * events here sit at the response level.
 */
using System.Collections.Generic;
using SyriRex.Shared.Dto;

namespace SyriRex.Shared.Dto
{
    public class HtnRegimeDetailsResponse
    {
        public List<DetailReferenceDto> References { get; set; }
        public List<HtnRegimeStepDetailDto> RegimeSteps { get; set; }
        public List<AdverseEventsDto> AdverseEvents { get; set; }
    }
}
