/*
 * None is 0, so an unset Warning on an option reads as None.
 */
namespace SyriRex.Shared.Enum
{
    public enum ProfileOptionNoticeType
    {
        None, Hbv, AcuteInfection
    }
}
