/*
 * Compile-time building ids; const values are copied into callers at build time.
 */
namespace Selrolor.Zombicide.Backend.Constants
{
    public static class BackendBuildingsConstants
    {
        public const string ID_FOR_CITY_HALL = "bu_city_hall";
        public const string ID_FOR_HOSPITAL = "bu_hospital";
    }
}
