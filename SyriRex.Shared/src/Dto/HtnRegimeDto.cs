/*
 * Names an HTN regime by id and lists its result steps. An unset Type reads as Unspecified, the
 * enum's zero value.
 */
using System;
using System.Collections.Generic;
using SyriRex.Shared.Enum;

namespace SyriRex.Shared.Dto
{
    public class HtnRegimeDto
    {
        public long Id { get; set; }
        public string Name { get; set; }

        public RegimeType Type { get; set; }
        public List<HtnResultRegimeStepDto> RegimeSteps { get; set; }
    }
}
