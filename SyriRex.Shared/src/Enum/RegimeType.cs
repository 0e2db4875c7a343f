/*
 * Values are implicit, 0 to 3, with Unspecified as the zero default.
 */
namespace SyriRex.Shared.Enum
{
    public enum RegimeType
    {
        Unspecified, Fixed, Titrate, TitrateAdd
    }
}
