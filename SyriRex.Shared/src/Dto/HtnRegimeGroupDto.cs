/*
 * Groups HTN regimes under a name key. The list starts empty on construction, so regimes can be
 * added without a null check.
 */
using System.Collections.Generic;

namespace SyriRex.Shared.Dto
{
    public class HtnRegimeGroupDto
    {
        public string NameKey { get; set; }
        public List<HtnRegimeDto> Regimes { get; set; } = new List<HtnRegimeDto>();
    }
}
