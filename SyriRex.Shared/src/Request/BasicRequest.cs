/*
 * Defines the request bodies sent to the backend, each inheriting the client RequestInfo from
 * BasicRequest. Also defines the types that carry each selected option id with the ids chosen
 * under it.
 */
using System.Collections.Generic;
using SyriRex.Shared.Dto;

namespace SyriRex.Shared.Request
{
    public class BasicRequest
    {
        public RequestInfo RequestInfo { get; set; }
    }

    public class GetHcvDetailsRequest : BasicRequest
    {
        public List<int> IntermediatePatientProfile { get; set; }
    }

    public class GetHtnDetailsRequest : BasicRequest
    {
        public List<int> IntermediatePatientProfile { get; set; }
    }

    public class SelectedOption
    {
        public long OptionId { get; set; }
        public List<long> SelectedOptions { get; set; }
    }

    public class PatientProfile : List<SelectedOption>
    {
        public PatientProfile()
        {

        }

        /// <summary>
        /// Copies each tuple into a SelectedOption in input order. The inner lists are shared by
        /// reference, not copied, and a null argument throws when it is enumerated.
        /// </summary>
        public PatientProfile(List<(long, List<long>)> profile)
        {
            foreach(var option in profile)
            {
                Add(new SelectedOption { OptionId = option.Item1, SelectedOptions = option.Item2 });
            }
        }
    }

    public class GetTherapiesRequest : BasicRequest
    {
        /// <summary>
        /// Declared as List&lt;SelectedOption&gt;, so a PatientProfile instance can be assigned
        /// here directly.
        /// </summary>
        public List<SelectedOption> PatientProfile { get; set; }
    }

    public class LogRequest :BasicRequest
    { 
        public string Message { get; set; }
        public string Caller { get; set; }
    }
}
