/*
 * Maps rarity ids with the "rt_" prefix to Rarities and back; metal ids carry no prefix.
 */
namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsRarities
    {
        public const string ID_PREFIX = "rt_";

        public enum Rarities { common, uncommon, rare, epic, legendary }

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
            // Metal ids are bare names; empty or unknown ones give broneze.
            return ConstantsEnums.GetValueById(id, null, Metals.broneze);
        }
    }
}
