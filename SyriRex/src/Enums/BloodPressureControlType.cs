/*
 * Selects which blood pressure outcome HtnRegimeStepComparer scores for each step.
 */
namespace SyriRex.Enums
{
    public enum BloodPressureControlType
    {
        LessThan140,
        LessThan140OrMinus20
    }
}
