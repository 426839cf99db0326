namespace Selrolor.Zombicide.Constants
{
    /// <summary>
    /// Constants and enums related to rarities. A rarity's id is "rt_" and its name; a metal's id is its name.
    /// </summary>
    public static class ConstantsRarities
    {
        public const string ID_PREFIX = "rt_";

        public enum Rarities { common, uncommon, rare, epic, legendary }

        /// <summary>
        /// Metal a rarity is shown in.
        /// </summary>
        public enum Metals { broneze, silver, gold }

        public static Rarities GetRarityById(string id)
        {
            return ConstantsEnums.GetValueById(id, ID_PREFIX, Rarities.common);
        }

        public static string GetRarityId(Rarities rarity)
        {
            return ConstantsEnums.GetId(rarity, ID_PREFIX);
        }

        public static Metals GetMetalById(string id)
        {
            return ConstantsEnums.GetValueById(id, null, Metals.broneze);
        }
    }
}
