/*
 * Retrieves the references from the backend with a request that holds only the shared RequestInfo.
 */
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Shared;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Request;

namespace SyriRex.Services
{
  public class ReferenceService : IReferenceService
  {
    private readonly IBackendService _backendService;
    private readonly RequestInfo _requestInfo;

    public ReferenceService(IBackendService backendService, RequestInfo requestInfo)
    {
      _backendService = backendService;
      _requestInfo = requestInfo;
    }

    public async Task<ReferencesResponse> GetReferences()
    {
      var request = new BasicRequest
      {
        RequestInfo = _requestInfo
      };

      // Nothing is cached here, so every call posts again and reads a fresh ReferencesResponse.
      return await _backendService.PostAsync<ReferencesResponse, BasicRequest>(BackendPaths.ReferencesPath, request);
    }
  }
}
