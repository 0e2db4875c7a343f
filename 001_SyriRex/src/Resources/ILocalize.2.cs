using System.Globalization;

namespace SyriRex.Resources
{
    /// <summary>
    /// Reads and sets the culture used for localisation.
    /// </summary>
    public interface ILocalize
    {
        CultureInfo GetCurrentCulture();

        void SetLocale(CultureInfo culture);
    }
}
