/*
 * Reads class ids such as "cs_hunter"; empty or unknown ids give scout.
 */
namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsClasses
    {
        public const string ID_PREFIX = "cs_";

        public enum Classes { scout, assassin, butcher, hunter }

        public static Classes GetClassById(string id)
        {
            return ConstantsEnums.GetValueById(id, ID_PREFIX, Classes.scout);
        }
    }
}
