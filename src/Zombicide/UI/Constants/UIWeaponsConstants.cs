namespace Selrolor.Zombicide.UI.Constants
{
    /// <summary>
    /// Weapon related user interface constants
    /// </summary>
    public static class UIWeaponsConstants
    {
        /// <summary>
        /// Weapon PROPPERTY_KEY_FOR_SIDEVIEW_IMAGE
        /// </summary>
        public const string PROPPERTY_KEY_FOR_SIDEVIEW_IMAGE = "side_view_image";

        /// <summary>
        /// Weapon PROPERTY_KEY_FOR_LOC_NAME
        /// </summary>
        public const string PROPERTY_KEY_FOR_LOC_NAME = "loc_name";
    }
}
