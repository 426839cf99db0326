/*
 * Displays a weapon's localized description. It takes the name key from the static info properties
 * and swaps its trailing "name" for "desc" to get the description key.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend;
    using Selrolor.Zombicide.Backend.Types;
    using Selrolor.Zombicide.Localization;
    using UnityEngine;

    public class UIWeaponDescription : UITextView<IWeaponStaticInfo>
    {
        private const string NAME_LOCALIZATION_KEY_ENDING = "name";
        private const string DESCRIPTION_LOCALIZATION_KEY_ENDING = "desc";

        public override void Refresh()
        {
            // If the text component or the data is missing, nothing is written, so the previous
            // text stays.
            if (UIText != null)
            {
                if (Data == null)
                {
                    return;
                }

                string localizationNameKey = BackendHelpers.GetStringSafely(Data.Properties, "loc_name");
                string localizationDescriptionKey = GetLocalizationDescriptionKey(localizationNameKey);

                UIText.Format(LocalizationManager.Localize(localizationDescriptionKey, null));
            }
        }

        private static string GetLocalizationDescriptionKey(string localizationNameKey)
        {
            // A name key that does not end in "name" logs a warning and yields an empty key, which
            // is still passed to Localize.
            if (!localizationNameKey.EndsWith(NAME_LOCALIZATION_KEY_ENDING))
            {
                Debug.LogWarning($"[Localization][Weapons] Unexpected name key - could not translate to description key");
                return string.Empty;
            }

            // Remove name key and supply new ending.
            int descriptionKeyLenght = localizationNameKey.Length - NAME_LOCALIZATION_KEY_ENDING.Length;
            string keyWithoutNameEnding = localizationNameKey.Substring(0, descriptionKeyLenght);
            return $"{keyWithoutNameEnding}{DESCRIPTION_LOCALIZATION_KEY_ENDING}";
        }
    }
}
