/*
 * Pairs a list of references with a single HCV step detail, whereas the HTN response holds a list
 * of steps.
 */
using System.Collections.Generic;
using SyriRex.Shared.Dto;

namespace SyriRex.Shared.Dto
{
    public class HcvRegimeDetailsResponse
    {
        public List<DetailReferenceDto> References { get; set; }
        public HcvRegimeStepDetailDto RegimeStep { get; set; }
    }
}
