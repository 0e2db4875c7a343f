/*
 * Implements ILocalize by reducing the current UI culture to a neutral two-letter language
 * culture, with English as the fallback.
 */
using System.Globalization;
using System.Resources;
using SyriRex.Services;

namespace SyriRex.Resources
{
    internal class Localize : ILocalize
    {
        public CultureInfo GetCurrentCulture()
        {
            try
            {
                // Drops any region, so a UI culture of nl-NL yields nl; if that language cannot be
                // built, the catch below returns en instead.
                return new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            }
            catch (CultureNotFoundException)
            {
                return new CultureInfo("en");
            }
        }

        public void SetLocale(CultureInfo culture)
        {
        }
    }
}
