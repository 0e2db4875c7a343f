/*
 * Wraps one result step DTO, keeping the doses and filling in empty step info where the DTO has
 * none.
 */
using System.Collections.Generic;
using SyriRex.Shared.Dto;

namespace SyriRex.Models.Htn
{
  public class HtnResultStepModel
  {
    public HtnResultStepModel(HtnResultRegimeStepDto dto)
    {
      // A missing info object is replaced with an empty one, so readers of either period never get
      // null.
      SixMonthsInfo = dto.SixMonthsInfo ?? new HtnStepInfoDto();
      ThreeMonthsInfo = dto.ThreeMonthsInfo ?? new HtnStepInfoDto();
      // The same list object as the DTO's, so changes made through either one show in both.
      MedicinDoses = dto.MedicinDoses;
      Id = dto.Id;
    }

    /// <summary>
    /// Not set by the constructor; null until a caller assigns the owning regime.
    /// </summary>
    public HtnRegime Parent { get; set; }
    public HtnStepInfoDto ThreeMonthsInfo { get; set; }
    public HtnStepInfoDto SixMonthsInfo { get; set; }
    public List<MedicinDoseDescriptionDto> MedicinDoses { get; set; }
    public bool IsNotLastItem { get; set; }
    public int Id { get; set; }
  }
}
