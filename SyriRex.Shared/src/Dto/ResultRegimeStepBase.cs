/*
 * Serves as the base for HCV and HTN result steps and holds their medicine dose descriptions as
 * text.
 */
using System.Collections.Generic;

namespace SyriRex.Shared.Dto
{
    public class ResultRegimeStepBase
    {
        public List<MedicinDoseDescriptionDto> MedicinDoses { get; set; }
    }
}
