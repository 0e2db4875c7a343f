/*
 * Builds a citation line and its link from either reference DTO type.
 */
using SyriRex.Shared.Dto;

namespace SyriRex.Models
{
  public class Reference
  {
    public Reference(ReferenceDto referenceDto)
    {
      // Both constructors read the same four fields and share Initialize.
      Initialize(referenceDto.Author, referenceDto.JournalName, referenceDto.JournalIssueDate, referenceDto.Url);
    }
    public Reference(DetailReferenceDto referenceDto)
    {
      Initialize(referenceDto.Author, referenceDto.JournalName, referenceDto.JournalIssueDate, referenceDto.Url);
    }

    public string Text { get; set; }
    public string Url { get; set; }
    public bool IsNotLastItem { get; set; } = true;

    private void Initialize(string author, string journalName, string journalIssueDate, string url)
    {
      // Concatenation turns a null part into empty text. For example, author A, null journal and
      // issue X give "A, , X".
      Text = author + ", " + journalName + ", " + journalIssueDate;
      Url = url;
    }
  }
}
