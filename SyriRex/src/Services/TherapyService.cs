/*
 * Wraps the therapy calls to the backend. Each one builds a request carrying the shared
 * RequestInfo, posts it to a fixed path that may be extended by ids, and reads a typed answer. The
 * list calls send the whole patient profile. The detail calls send only an intermediate profile,
 * which HtnResultsViewModel keeps from a list answer.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Shared;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Request;

namespace SyriRex.Services
{
  /// <summary>
  /// Therapies for a profile and their details; the ids and the duration of a details call go in the
  /// route, as in details/gethcvdetails/101/12.
  /// </summary>
  public class TherapyService : ITherapyService
  {
    private readonly IBackendService _backendService;
    private readonly RequestInfo _requestInfo;

    public TherapyService(IBackendService backendService, RequestInfo requestInfo)
    {
      _backendService = backendService;
      _requestInfo = requestInfo;
    }

    /// <summary>
    /// Both list calls share CreateTherapiesRequest; only the path and the answer type differ.
    /// </summary>
    public async Task<FindHcvTherapyResponse> GetHcvTherapies(PatientProfile profile)
    {
      return await _backendService.PostAsync<FindHcvTherapyResponse, GetTherapiesRequest>(BackendPaths.GetHcvTherapyPath, CreateTherapiesRequest(profile));
    }

    public async Task<FindHtnTherapyResponse> GetHtnTherapies(PatientProfile profile)
    {
      return await _backendService.PostAsync<FindHtnTherapyResponse, GetTherapiesRequest>(BackendPaths.GetHtnTherapyPath, CreateTherapiesRequest(profile));
    }

    /// <summary>
    /// The route ends with the regimen id, so regimeId 7 posts to GetHtnDetailsPath/7.
    /// </summary>
    public async Task<HtnRegimeDetailsResponse> GetHtnDetails(long regimeId, List<int> intermediatePatientProfile)
    {
      return await _backendService.PostAsync<HtnRegimeDetailsResponse, GetHtnDetailsRequest>($"{BackendPaths.GetHtnDetailsPath}/{regimeId}", CreateHtnDetailsRequest(intermediatePatientProfile));
    }

    /// <summary>
    /// This takes the same body as GetHtnDetails, but the route holds a single step's id and uses
    /// the fixed-details path.
    /// </summary>
    public async Task<HtnRegimeDetailsResponse> GetHtnDetailsFixed(long regimeStepId, List<int> intermediatePatientProfile)
    {
      return await _backendService.PostAsync<HtnRegimeDetailsResponse, GetHtnDetailsRequest>($"{BackendPaths.GetHtnDetailsFixedPath}/{regimeStepId}", CreateHtnDetailsRequest(intermediatePatientProfile));
    }

    public async Task<HcvRegimeDetailsResponse> GetHcvDetails(long therapyId, int durationWeeks, List<int> intermediatePatientProfile)
    {
      // This request is built inline rather than through a helper. For therapy 5 over 8 weeks, the
      // route becomes GetHcvDetailsPath/5/8.
      var request = new GetHcvDetailsRequest
      {
        RequestInfo = _requestInfo,
        IntermediatePatientProfile = intermediatePatientProfile
      };

      return await _backendService.PostAsync<HcvRegimeDetailsResponse, GetHcvDetailsRequest>($"{BackendPaths.GetHcvDetailsPath}/{therapyId}/{durationWeeks}", request);
    }

    /// <summary>
    /// Shared by both list calls, so HCV and HTN send the same body shape.
    /// </summary>
    private GetTherapiesRequest CreateTherapiesRequest(PatientProfile profile)
    {
      return new GetTherapiesRequest
      {
        RequestInfo = _requestInfo,
        PatientProfile = profile
      };
    }

    /// <summary>
    /// Shared by both HTN detail calls; the regimen or step id travels in the route, not in this
    /// body.
    /// </summary>
    private GetHtnDetailsRequest CreateHtnDetailsRequest(List<int> intermediatePatientProfile)
    {
      return new GetHtnDetailsRequest
      {
        RequestInfo = _requestInfo,
        IntermediatePatientProfile = intermediatePatientProfile
      };
    }
  }
}
