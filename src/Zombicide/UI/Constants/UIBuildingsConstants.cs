namespace Selrolor.Zombicide.UI.Constants
{
    /// <summary>
    /// Buildings related user interface constants
    /// </summary>
    public static class UIBuildingsConstants
    {
        /// <summary>
        /// Resources path for camp building image
        /// </summary>
        public const string RESOURCES_PATH_FOR_CAMP_IMAGE = "Graphics/Buildings/Camp/";

        /// <summary>
        /// Resources path for profile building image
        /// </summary>
        public const string RESOURCES_PATH_FOR_PROFILE_IMAGE = "Graphics/Buildings/Camp/";

        /// <summary>
        /// Property key in building for camp image
        /// </summary>
        public const string PROPERTY_KEY_FOR_CAMP_IMAGE = "camp_image";

        /// <summary>
        /// Property key in building for profile image
        /// </summary>
        public const string PROPERTY_KEY_FOR_PROFILE_IMAGE = "profile_image";

        /// <summary>
        /// Property key in building for construction image
        /// </summary>
        public const string PROPERTY_KEY_FOR_UNDER_CONSTRUCTION_IMAGE = "under_construction_image";

        /// <summary>
        /// Percentage value of max count required before availablility for refill, near to the end of building refill
        /// </summary>
        public const float REFILL_AVAILABILITY_PREDEFINED_COUNT_PERCENTAGE = 0.3f; // refill end levels 30%

        /// <summary>
        /// Number of seconds value of refill time remaining state required before availablility for refill, near to the end of building refill
        /// </summary>
        public const double REFILL_AVAILABILITY_PREDEFINED_TIME = 60; // refill end remaining time 60 seconds
    }
}
