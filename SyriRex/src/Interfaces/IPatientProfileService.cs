/*
 * Declares fetching the patient profile template for a given domain.
 */
using System.Threading.Tasks;
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;

namespace SyriRex.Interfaces
{
    internal interface IPatientProfileService
    {
        Task<PatientProfileSchema> GetPatientProfileTemplate(Domain domainId);
    }
}
