/*
 * Holds HTN outcomes for one time point: three confidence intervals, a patient count, evidence
 * quality, a reference count and a cost.
 */
namespace SyriRex.Shared.Dto
{
    public class HtnStepInfoDto
    {
        public ConfidenceInterval BloodPressureControl { get; set; }

        public ConfidenceInterval BloodPressureLessThan140OrMinus20 { get; set; }

        public ConfidenceInterval AdverseEvents { get; set; }

        public int PatientCount { get; set; }

        /// <summary>
        /// An unset value reads as Low, the enum's zero value.
        /// </summary>
        public Enum.QualityOfEvidence QualityOfEvidence { get; set; }

        public int ReferenceCount { get; set; }

        public double Cost { get; set; }
    }
}
