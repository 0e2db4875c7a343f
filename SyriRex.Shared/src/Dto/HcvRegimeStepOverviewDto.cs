/*
 * Extends the base's medicine dose descriptions with the HCV step summary: id, response interval,
 * weeks, evidence quality, patient and reference counts, cost, and adverse events as text.
 */
using SyriRex.Shared.Enum;

namespace SyriRex.Shared.Dto
{
    public class HcvRegimeStepOverviewDto : ResultRegimeStepBase
    {
        public int Id { get; set; }
        public ConfidenceInterval SustainedVirologicResponse { get; set; }
        public int DurationWeeks { get; set; }
        public QualityOfEvidence QualityOfEvidence { get; set; }
        public int PatientCount { get; set; }
        public int ReferenceCount { get; set; }
        public double Cost { get; set; }
        public string AdverseEvents { get; set; }
    }
}
