/*
 * Contract for getting the culture used for localized string lookups, and for setting it.
 */
using System.Globalization;

namespace SyriRex.Resources
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCulture();
        void SetLocale(CultureInfo culture);
    }
}
