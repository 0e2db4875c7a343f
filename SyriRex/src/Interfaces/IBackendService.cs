/*
 * Declares posting data to a backend path; the typed-result overload retries five times by
 * default.
 */
using System.Threading.Tasks;

namespace SyriRex.Interfaces
{
    public interface IBackendService
    {
        Task<TData> PostAsync<TData>(string path, TData data);

        Task<TResult> PostAsync<TResult, TData>(string path, TData data, int numberOfRetries = 5);
    }
}
