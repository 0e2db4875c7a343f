/*
 * Describes one selectable profile option by id and name, with a notice type and an enabled flag.
 */
namespace SyriRex.Shared.Dto
{
    public class CategoryOptionDto
    {
        public string Name { get; set; }
        public long Id { get; set; }
        public Enum.ProfileOptionNoticeType Warning { get; set; }
        public bool IsEnabled { get; set; }
    }
}
