/*
 * Values are explicit and non-contiguous (5, 7 and 8), so zero names none of them.
 */
namespace SyriRex.Shared.Enum
{
    public enum SelectType
    {
        Single = 5,
        Cascade = 7,
        Multi = 8
    }
}
