/*
 * Extends the base's medicine dose descriptions with an id and HTN step info at three and at six
 * months.
 */
namespace SyriRex.Shared.Dto
{
    public class HtnResultRegimeStepDto : ResultRegimeStepBase
    {
        public HtnStepInfoDto ThreeMonthsInfo { get; set; }
        public HtnStepInfoDto SixMonthsInfo { get; set; }
        public int Id { get; set; }
    }
}
