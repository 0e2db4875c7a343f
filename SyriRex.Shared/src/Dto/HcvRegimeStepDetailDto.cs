/*
 * Details one HCV regime step: its index, country code and currency, a cost figure, the dosages,
 * and the length in weeks.
 */
using System;
using System.Collections.Generic;

namespace SyriRex.Shared.Dto
{
    public class HcvRegimeStepDetailDto
    {
        public int Index { get; set; }
        public string CountryCode { get; set; }
        public string Currency { get; set; }
        public double RegimeCostDuration { get; set; }
        public List<HcvMedicinDosageDto> MedicinDosages { get; set; }
        public int DurationWeeks { get; set; }
    }
}
