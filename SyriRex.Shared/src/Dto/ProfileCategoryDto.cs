/*
 * Describes a profile category: id, name, options, selection type and notice type. An unset Type
 * is 0, which matches no SelectType name.
 */
using System;
using System.Collections.Generic;

namespace SyriRex.Shared.Dto
{
    public class ProfileCategoryDto
    {
        public string Name { get; set; }
        public long Id { get; set; }
        public List<CategoryOptionDto> Options { get; set; }
        public Enum.SelectType Type { get; set; }
        public Enum.ProfileCategoryNoticeType NoticeType { get; set; }
    }
}
