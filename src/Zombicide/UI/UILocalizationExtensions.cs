using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Localizes keys where texts are shown
    /// </summary>
    public static class UILocalizationExtensions
    {
        /// <summary>
        /// The text of the key in the current language (the key itself when it has none)
        /// </summary>
        public static string Localize(this string key)
        {
            return LocalizationManager.Localize(key);
        }
    }
}
