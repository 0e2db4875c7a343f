/*
 * Names an HCV regime by long id and lists the overviews of its steps.
 */
using System.Collections.Generic;

namespace SyriRex.Shared.Dto
{
    public class HcvRegimeDto
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public List<HcvRegimeStepOverviewDto> RegimeSteps { get; set; }
    }
}
