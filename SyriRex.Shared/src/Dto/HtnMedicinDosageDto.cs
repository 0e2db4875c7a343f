/*
 * Describes one HTN dosage line: time and form frequencies as doubles with their unit keys, the
 * per-medicine dose values, and a warning string.
 */
using System.Collections.Generic;

namespace SyriRex.Shared.Dto
{
    public class HtnMedicinDosageDto
    {
        public double TimeFrequency { get; set; }
        public string TimeUnitKey { get; set; }
        public double FormFrequency { get; set; }
        public string FormUnitKey { get; set; }
        public List<MedicinDoseValueDto> MedicinDoses { get; set; }
        public string Warning { get; set; }
    }
}
