/*
 * Values are implicit, so None is 0 and is the default for any unset field.
 */
namespace SyriRex.Shared.Enum
{
    public enum ProfileCategoryNoticeType
    {
        None, HtnEtiologyInfo, HtnComorbidityInfo
    }
}
