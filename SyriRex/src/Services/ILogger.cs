/*
 * Declares asynchronous logging of a user activity message with its caller.
 */
using System.Threading.Tasks;

namespace SyriRex.Services
{
    public interface ILogger
    {
        Task LogUserActivity(string caller, string message);
    }
}
