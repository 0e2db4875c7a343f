/*
 * Names a medicine and its unit by key and gives a numeric dose.
 */
namespace SyriRex.Shared.Dto
{
    public class MedicinDoseValueDto
    {
        public string NameKey { get; set; }
        public string UnitKey { get; set; }
        public double Dose { get; set; }
    }
}
