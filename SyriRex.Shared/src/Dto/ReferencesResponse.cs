/*
 * Wraps a list of reference records so they can be returned as a single response.
 */
using System.Collections.Generic;
using SyriRex.Shared.Dto;

namespace SyriRex.Shared.Dto
{
    public class ReferencesResponse
    {
        public List<ReferenceDto> References { get; set; }
    }
}
