/*
 * Exposes a nullable accepted disclaimer version and an asynchronous way to set it.
 */
using System.Threading.Tasks;

namespace SyriRex.Interfaces
{
    internal interface IApplicationProperties
    {
        int? AcceptedDisclaimerVersion { get; }
        Task SetAcceptedDisclaimerVersion(int value);
    }
}
