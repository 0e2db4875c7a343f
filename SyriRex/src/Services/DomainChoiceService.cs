/*
 * Fetches the domain list from the backend by posting a request that carries only the shared
 * RequestInfo.
 */
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Shared;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Request;

namespace SyriRex.Services
{
  public class DomainChoiceService : IDomainChoiceService
  {
    private readonly IBackendService _backendService;
    private readonly RequestInfo _requestInfo;

    public DomainChoiceService(IBackendService backendService, RequestInfo requestInfo)
    {
      _backendService = backendService;
      _requestInfo = requestInfo;
    }

    public async Task<DomainChoiceResponse> GetDomains()
    {
      var request = new BasicRequest
      {
        RequestInfo = _requestInfo
      };

      // The request and answer types differ, so the two-type overload is used; the JSON answer is
      // read as a DomainChoiceResponse.
      return await _backendService.PostAsync<DomainChoiceResponse, BasicRequest>(BackendPaths.DomainChoicePath, request);
    }
  }
}
