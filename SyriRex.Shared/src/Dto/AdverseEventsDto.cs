/*
 * Carries one adverse event as name and frequency keys, plus an integer sort position.
 */
namespace SyriRex.Shared.Dto
{
    public class AdverseEventsDto
    {
        public string AdverseEventNameKey { get; set; }

        public string FrequencyKey { get; set; }
                
        public int SortOrder { get; set; }
    }
}
