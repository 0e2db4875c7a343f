/*
 * Details one HTN regime step: its index, country code and currency, cost as both a four-week and
 * a one-year figure, and the dosages.
 */
using System;
using System.Collections.Generic;

namespace SyriRex.Shared.Dto
{
    public class HtnRegimeStepDetailDto
    {
        public int Index { get; set; }
        public string CountryCode { get; set; }
        public string Currency { get; set; }
        public double RegimeCostFourWeeks { get; set; }
        public double RegimeCostOneYear { get; set; }
        public List<HtnMedicinDosageDto> MedicinDosages { get; set; }
    }
}
