/*
 * Returns the list of domains together with a flag saying whether the app version is supported.
 */
using System.Collections.Generic;
using SyriRex.Shared.Dto;

namespace SyriRex.Shared.Dto
{
    public class DomainChoiceResponse
    {
        public List<DomainDto> Domains { get; set; }
        public bool VersionIsSupported { get; set; }
    }
}
