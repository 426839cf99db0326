/*
 * Property keys for an item's localized name and description; loc_name matches the weapons
 * constant.
 */
namespace Selrolor.Zombicide.UI
{
    public static class UILocaliztionConstants
    {
        public const string PROPERTY_KEY_FOR_LOC_NAME = "loc_name";
        public const string PROPERTY_KEY_FOR_LOC_DESCRIPTION = "loc_description";
    }
}
