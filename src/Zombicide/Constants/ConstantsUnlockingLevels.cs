namespace Selrolor.Zombicide.Constants
{
    /// <summary>
    /// Constants and enums related to unlocking levels (features the player unlocks by passing missions).
    /// An unlocking level's id is "ul_" and its type; its type is also the "type" of its data.
    /// </summary>
    public static class ConstantsUnlockingLevels
    {
        public const string ID_PREFIX = "ul_";

        public enum Type { periodic_rewards, scavenge, tales, achievements }

        public static Type GetUnlockingLevelTypeById(string id)
        {
            return ConstantsEnums.GetValueById(id, ID_PREFIX, Type.periodic_rewards);
        }

        public static string GetUnlockingLevelId(Type type)
        {
            return ConstantsEnums.GetId(type, ID_PREFIX);
        }
    }
}
