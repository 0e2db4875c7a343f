/*
 * Flattens one step DTO into a therapy row and tags it with the id of the regime it belongs to.
 */
using SyriRex.Shared.Dto;
using SyriRex.Shared.Enum;

namespace SyriRex.Models.Hcv
{
  public class HcvTherapyOverview
  {
    public HcvTherapyOverview(HcvRegimeStepOverviewDto step, long regimeId)
    {
      Id = step.Id;
      DurationWeeks = step.DurationWeeks;
      PatientCount = step.PatientCount;
      QualityOfEvidence = step.QualityOfEvidence;
      SustainedVirologicResponse = step.SustainedVirologicResponse;
      ReferenceCount = step.ReferenceCount;
      // The regime id is not part of the step DTO; the caller supplies it.
      RegimeId = regimeId;
      Cost = step.Cost;
      AdverseEvents = step.AdverseEvents;
    }

    public int Id { get; set; }
    public long RegimeId { get; set; }
    public ConfidenceInterval SustainedVirologicResponse { get; set; }
    public int DurationWeeks { get; set; }
    public QualityOfEvidence QualityOfEvidence { get; set; }
    public int PatientCount { get; set; }
    public int ReferenceCount { get; set; }
    /// <summary>
    /// Starts true, so an item counts as last only when a caller clears the flag.
    /// </summary>
    public bool IsNotLastItem { get; set; } = true;
    public double Cost { get; set; }
    public string AdverseEvents { get; set; }
  }
}
