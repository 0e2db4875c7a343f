/*
 * Holds one adverse event's name and its frequency, both as plain text.
 */
namespace SyriRex.Models
{
    public class AdverseEventModel
    {
        public string AdverseEventName { get; set; }

        public string Frequency { get; set; }
    }
}
