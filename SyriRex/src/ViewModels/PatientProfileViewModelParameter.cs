/*
 * Carries the chosen domain and its name key from the domain picker to the patient profile page.
 */
using SyriRex.Shared.Enum;

namespace SyriRex.ViewModels
{
    public class PatientProfileViewModelParameter
    {
        public Domain Domain;
        public string DomainName;
    }
}
