/*
 * Holds the key name under which the accepted disclaimer version is stored.
 */
namespace SyriRex.Constants
{
    internal class ApplicationPropertyKeys
    {
        public const string AcceptedDisclaimerVersionKey = "AcceptedDisclaimerVersion";
    }
}
