namespace Selrolor.Zombicide.Constants
{
    // The type is also the "type" of an unlocking level's data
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
