/*
 * Wraps the list of profile categories that make up a profile schema.
 */
using System.Collections.Generic;
using SyriRex.Shared.Dto;

namespace SyriRex.Shared.Dto
{
    public class PatientProfileSchema
    {
        public List<ProfileCategoryDto> ProfileCategories { get; set; }
    }
}
