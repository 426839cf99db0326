namespace Selrolor.Zombicide.Constants
{
    /// <summary>
    /// Constants and enums related to the classes of survivors and weapons. A class's id is "cs_" and its name.
    /// </summary>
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
