/*
 * Names a medicine and its unit by key and gives the dose as text.
 */
namespace SyriRex.Shared.Dto
{
    public class MedicinDoseDescriptionDto
    {
        public string NameKey { get; set; }
        public string UnitKey { get; set; }
        public string DoseDescription { get; set; }
    }
}
