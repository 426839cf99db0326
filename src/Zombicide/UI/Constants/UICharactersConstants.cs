/*
 * Builds asset-bundle URIs for character artwork. The id-based getters put the id into one format
 * each, and return null for a null or empty id instead of producing a URI with an empty name. The
 * two background getters choose a fixed asset name inside the shared bundle from the obtaining
 * type or the class, and each falls back to a default name for values it does not list.
 */
using Selrolor.Zombicide.Constants;
using static Selrolor.Zombicide.Constants.ConstantsClasses;
using static Selrolor.Zombicide.Constants.ConstantsCharacters;

namespace Selrolor.Zombicide.UI.Constants 
{
    public static class UICharactersConstants 
    {
        public const string RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES = "bundle://ui-characters-currencies-gfx/{0}";
        public const string RESOURCES_URI_FORMAT_FOR_ICON = "bundle://ui-characters-icons-gfx/{0}_icon";
        public const string RESOURCES_URI_FORMAT_FOR_IMAGES = "bundle://ui-characters-images-gfx/{0}_image";
        public const string RESOURCES_URI_FORMAT_FOR_SHADOW_IMAGES = "bundle://ui-characters-shadow-images-gfx/{0}_image_shadow";
        public const string RESOURCES_URI_FORMAT_FOR_IMAGES_POSITIONS= "bundle://ui-characters-positions/{0}_positions";
        public const string RESOURCES_URI_FORMAT_FOR_CHARACTER_BACKGROUNDS = "bundle://ui-shared-gfx/{0}";

        /// <summary>
        /// Formats the currency id into the characters' currency bundle, unlike
        /// UICurrenciesConstants, which looks icons up in a fixed table.
        /// </summary>
        public static string GetCharacterCurrencyIconUri(string currencyId)
        {
            return !string.IsNullOrEmpty(currencyId) ? string.Format(RESOURCES_URI_FORMAT_FOR_CURRENCY_ICON_IMAGES, currencyId) : null;
        }

        public static string GetCharacterIamgeUri(string characterId)
        {
            return !string.IsNullOrEmpty(characterId) ? string.Format(RESOURCES_URI_FORMAT_FOR_IMAGES, characterId) : null;
        }

        public static string GetCharacterShadowImageUri(string characterId)
        {
            return !string.IsNullOrEmpty(characterId) ? string.Format(RESOURCES_URI_FORMAT_FOR_SHADOW_IMAGES, characterId) : null;
        }

        public static string GetCharacterIamgesPositionsUri(string characterId)
        {
            return !string.IsNullOrEmpty(characterId) ? string.Format(RESOURCES_URI_FORMAT_FOR_IMAGES_POSITIONS, characterId) : null;
        }

        public static string GetCharacterIconImageUri(string characterId)
        {
            return !string.IsNullOrEmpty(characterId) ? string.Format(RESOURCES_URI_FORMAT_FOR_ICON, characterId) : null;
        }

        /// <summary>
        /// Only PlayRealReward and DLC have their own backgrounds; every other obtaining type gets
        /// the regular background.
        /// </summary>
        public static string GetCharacterObtainingTypeBackgroundUri(CharacterObtainingType type)
        {
            switch (type)
            {
                case CharacterObtainingType.PlayRealReward:
                    return string.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_BACKGROUNDS, "CharacterRewardBackground");
                case CharacterObtainingType.DLC:
                    return string.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_BACKGROUNDS, "CharacterDLCBackground");
                default:
                    return string.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_BACKGROUNDS, "CharacterRegularBackground");
            }
        }

        /// <summary>
        /// Only assassin, butcher and hunter are matched explicitly. Every other Classes value
        /// returns the scout background, not just scout, so a class needs its own case here to get
        /// different art.
        /// </summary>
        public static string GetCharacterClassBackgroundUri(Classes classType)
        {
            switch (classType)
            {
	            case Classes.assassin:
			        return string.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_BACKGROUNDS, "AssassinBackground");
	            case Classes.butcher:
			        return string.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_BACKGROUNDS, "ButcherBackground");
	            case Classes.hunter:
			        return string.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_BACKGROUNDS, "HunterBackground");
                default:
                    return string.Format(RESOURCES_URI_FORMAT_FOR_CHARACTER_BACKGROUNDS, "ScoutBackground");
            }
        }
    }
}
