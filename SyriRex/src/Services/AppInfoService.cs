/*
 * Posts the shared RequestInfo to the backend to ask for database update versions and whether this
 * app version is supported.
 */
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Shared;
using SyriRex.Shared.Request;
using SyriRex.Shared.Response;

namespace SyriRex.Services
{
  public class AppInfoService : IAppInfoService
  {
    private readonly IBackendService _backendService;
    private readonly RequestInfo _requestInfo;

    public AppInfoService(IBackendService backendService, RequestInfo requestInfo)
    {
      _backendService = backendService;
      _requestInfo = requestInfo;
    }

    /// <summary>
    /// Each call wraps the same RequestInfo from the container in a new BasicRequest.
    /// </summary>
    public async Task<VersionResponse> GetDatabaseUpdateVersions()
    {
      var request = new BasicRequest
      {
        RequestInfo = _requestInfo
      };

      return await _backendService.PostAsync<VersionResponse, BasicRequest>(BackendPaths.GetDatabaseUpdateVersions, request, 5);
    }

    /// <summary>
    /// The backend's answer is returned as is, with no local version check.
    /// </summary>
    public async Task<bool> CurrentAppVersionIsSupported()
    {
      var request = new BasicRequest
      {
        RequestInfo = _requestInfo
      };

      return await _backendService.PostAsync<bool, BasicRequest>(BackendPaths.AppVersionIsSupported, request, 5);
    }
  }
}
