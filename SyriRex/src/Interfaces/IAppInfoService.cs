/*
 * Declares fetching database update versions and checking whether the running app version is
 * supported.
 */
using System.Threading.Tasks;
using SyriRex.Shared.Response;

namespace SyriRex.Interfaces
{
    internal interface IAppInfoService
    {
        Task<VersionResponse> GetDatabaseUpdateVersions();

        Task<bool> CurrentAppVersionIsSupported();
    }
}
