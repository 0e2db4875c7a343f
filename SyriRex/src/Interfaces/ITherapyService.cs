/*
 * Declares therapy lookups. Hepatitis C and hypertension therapies are found from a patient
 * profile. Details are fetched by regime id, by regime step id or by therapy id plus duration,
 * together with an intermediate profile given as an integer list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Request;

namespace SyriRex.Interfaces
{
    public interface ITherapyService
    {
        Task<FindHcvTherapyResponse> GetHcvTherapies(PatientProfile profile);

        Task<FindHtnTherapyResponse> GetHtnTherapies(PatientProfile profile);

        Task<HtnRegimeDetailsResponse> GetHtnDetails(long regimeId, List<int> intermediatePatientProfile);

        Task<HtnRegimeDetailsResponse> GetHtnDetailsFixed(long regimeStepId, List<int> intermediatePatientProfile);

        Task<HcvRegimeDetailsResponse> GetHcvDetails(long therapyId, int durationWeeks, List<int> intermediatePatientProfile);
    }
}
