/*
 * Declares an asynchronous fetch of the reference list.
 */
using Xamarin.Forms.Internals;
using SyriRex.Shared.Dto;
using System.Threading.Tasks;

namespace SyriRex.Interfaces
{
	internal interface IReferenceService
	{
		Task<ReferencesResponse> GetReferences();
	}
}
