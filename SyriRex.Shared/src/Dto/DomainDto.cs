/*
 * Names a domain by its enum id and gives it an enabled flag.
 */
namespace SyriRex.Shared.Dto
{
    public class DomainDto
    {
        public Enum.Domain Id { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
    }
}
