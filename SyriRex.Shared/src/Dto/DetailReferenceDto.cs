/*
 * Carries one literature reference's author, journal name, issue date and link, all as plain
 * strings.
 */
namespace SyriRex.Shared.Dto
{
    public class DetailReferenceDto
    {
        public string Author { get; set; }
        public string JournalName { get; set; }
        public string JournalIssueDate { get; set; }
        public string Url { get; set; }
    }
}
