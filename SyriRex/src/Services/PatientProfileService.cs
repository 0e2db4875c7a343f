/*
 * Loads the patient-profile schema for one domain from the backend. The domain selects the route,
 * and the body carries only RequestInfo.
 */
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Shared;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;
using SyriRex.Shared.Request;

namespace SyriRex.Services
{
  public class PatientProfileService : IPatientProfileService
  {
    private readonly IBackendService _backendService;
    private readonly RequestInfo _requestInfo;

    public PatientProfileService(IBackendService backendService, RequestInfo requestInfo)
    {
      _backendService = backendService;
      _requestInfo = requestInfo;
    }

    /// <summary>
    /// The domain's number goes in the route, as in patientprofile/getprofileoptions/4.
    /// </summary>
    public async Task<PatientProfileSchema> GetPatientProfileTemplate(Domain domainId)
    {
      var request = new BasicRequest
      {
        RequestInfo = _requestInfo
      };

      // Casting to int puts the enum's number in the route rather than its name, which ToString
      // would give.
      return await _backendService.PostAsync<PatientProfileSchema, BasicRequest>($"{BackendPaths.PatientProfilePath}/{(int)domainId}", request);
    }
  }
}
