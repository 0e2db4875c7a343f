/*
 * Hypertension takes the value 5, following the explicit 4 given to HepatitisC.
 */
namespace SyriRex.Shared.Enum
{
    public enum Domain
    {
        HepatitisC = 4,
        Hypertension
    }
}
