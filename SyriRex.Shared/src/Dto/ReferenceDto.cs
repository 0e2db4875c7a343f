/*
 * Extends DetailReferenceDto's fields with the domain and with the publication year and month as
 * numbers, alongside the issue date text.
 */
namespace SyriRex.Shared.Dto
{
    public class ReferenceDto
    {
        public Enum.Domain Domain { get; set; }
        public string Author { get; set; }
        public string JournalName { get; set; }
        public string JournalIssueDate { get; set; }
        public int PubYear { get; set; }
        public int PubMonth { get; set; }
        public string Url { get; set; }
    }
}
