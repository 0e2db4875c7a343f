/*
 * Describes one HCV dosage line: time and form frequencies with their unit keys, per-medicine
 * doses, a warning, adverse events and an enabled flag. HtnMedicinDosageDto has neither the events
 * nor the flag.
 */
using System.Collections.Generic;

namespace SyriRex.Shared.Dto
{
    public class HcvMedicinDosageDto
    {
        public double TimeFrequency { get; set; }
        public string TimeUnitKey { get; set; }
        public double FormFrequency { get; set; }
        public string FormUnitKey { get; set; }
        public List<MedicinDoseValueDto> MedicinDoses { get; set; }
        public string Warning { get; set; }
        public List<AdverseEventsDto> AdverseEvents { get; set; }
        public bool IsEnabled { get; set; }
    }
}
