using SyriRex.Shared.Enum;

namespace SyriRex.ViewModels
{
    /// <summary>
    /// One domain button of the domain choice.
    /// </summary>
    public class MenuItem
    {
        public string Title { get; set; }
        public Domain DomainId { get; set; }
        public string DomainNameKey { get; set; }
        public bool IsEnabled { get; set; }
    }
}
