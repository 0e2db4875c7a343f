/*
 * A XAML markup extension, also usable from code, that looks up strings in the embedded
 * AppResources resource set for a culture fixed when the instance is created. Lookups fall back to
 * the key itself when no entry exists. Each looked-up string then passes through Modify, which
 * applies the optional format and casing settings. The overload that takes an amount tries
 * Singular and Plural key variants before the plain key.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using SyriRex.IoC;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyriRex.Resources
{
    /// <summary>
    /// Marking Text as the content property lets XAML pass the resource key positionally, as in
    /// {Translate SomeKey}.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension<string>
    {
        private readonly CultureInfo _culture;
        private const string ResourceId = "SyriRex.Resources.AppResources";

        /// <summary>
        /// One ResourceManager is shared by all instances and built lazily on the first lookup,
        /// from the assembly that holds this type.
        /// </summary>
        private static readonly Lazy<ResourceManager> _resourceManager = new Lazy<ResourceManager>(
            () => new ResourceManager(ResourceId, typeof(TranslateExtension).GetTypeInfo().Assembly));
        

        /// <summary>
        /// XAML creates the extension through this parameterless constructor, so the culture comes
        /// from the container-resolved ILocalize; later culture changes do not affect an existing
        /// instance.
        /// </summary>
        public TranslateExtension()
        {
            this._culture = AppContainer.Resolve<ILocalize>().GetCurrentCulture();
        }
        public TranslateExtension(ILocalize localize)
        {
            this._culture = localize.GetCurrentCulture();
        }

        public string Text { get; set; }
        public string StringFormat { get; set; }
        public bool LowerCase { get; set; }
        public bool UpperCase { get; set; }

        /// <summary>
        /// The non-generic interface member forwards to the typed overload, so both return the same
        /// translated string.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            return Translate(Text);
        }

        public string Translate(string key)
        {
            // A null key gives an empty string and skips Modify, so format and casing are not
            // applied to it.
            if (key == null)
            {
                return string.Empty;
            }

            // A key missing from the resource set yields null here; the key is then shown as-is,
            // which keeps untranslated text visible rather than blank.
            var translation = _resourceManager.Value.GetString(key, this._culture);
            if (translation == null)
            {
                translation = key;
            }

            translation = Modify(translation);

            return translation;
        }

        /// <summary>
        /// Picks a singular or plural resource by suffixing the key. For example, key Week with
        /// amount 0.96 rounds to 1.0 and tries WeekSingular first, while amount 2 goes straight to
        /// WeekPlural.
        /// </summary>
        public string Translate(string key, double amount)
        {
            // Rounding to one decimal treats values such as 0.96 or 1.04 as exactly one.
            if (Math.Round(amount, 1) == 1)
            {
                var singularTranslation = _resourceManager.Value.GetString(key + "Singular", this._culture);
                if (singularTranslation != null && !string.IsNullOrWhiteSpace(singularTranslation))
                {
                    return Modify(singularTranslation);
                }
            }

            // Reached when the amount is not one, or when the singular entry is missing or
            // whitespace; a whitespace plural entry is also skipped.
            var pluralTranslation = _resourceManager.Value.GetString(key + "Plural", this._culture);
            if (pluralTranslation != null && !string.IsNullOrWhiteSpace(pluralTranslation))
            {
                return Modify(pluralTranslation);
            }

            // Neither variant exists, so this falls back to the plain key, or to the key text
            // itself.
            return Translate(key);
        }

        /// <summary>
        /// The steps run in a fixed order: format, then lower case, then upper case. If both casing
        /// flags are set, the result ends up upper case. For example, StringFormat "{0}:" turns
        /// Name into Name:.
        /// </summary>
        private string Modify(string translation)
        {
            if (!string.IsNullOrWhiteSpace(StringFormat))
            {
                translation = string.Format(StringFormat, translation);
            }
            if (LowerCase)
            {
                translation = translation.ToLower();
            }
            if (UpperCase)
            {
                translation = translation.ToUpper();
            }

            return translation;
        }
    }
}
