/*
 * Declares an asynchronous fetch of the available domain choices.
 */
using System.Threading.Tasks;
using SyriRex.Shared.Dto;

namespace SyriRex.Interfaces
{
    internal interface IDomainChoiceService
    {
        Task<DomainChoiceResponse> GetDomains();
    }
}
