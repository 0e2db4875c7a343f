/*
 * Link text paired with its target address.
 */
using SyriRex.Shared.Dto;

namespace SyriRex.Models
{
  public class Hyperlink
  {
    public string Text { get; set; }
    public string Url { get; set; }
  }
}
