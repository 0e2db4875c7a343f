/*
 * Values run Low 0, Medium 1 and High 2, so an unset field defaults to Low.
 */
namespace SyriRex.Shared.Enum
{
    public enum QualityOfEvidence
    {
        Low, Medium, High
    }
}
