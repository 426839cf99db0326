/*
 * Maps survivor ids with the "ch_" prefix to Character values and back through ConstantsEnums, so
 * "ch_amy" gives amy and amy gives "ch_amy".
 */
namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsCharacters
    {
        public const string ID_PREFIX = "ch_";

        public enum Character { amy, wanda, josh, doug, derek, elsa, james, joe, neema, ned, tiff, belle, louise, phil, shannon, jane, parker, raoul, julien, mitch }

        public enum CharacterObtainingType { Regular, PlayRealReward, DLC }

        public static Character GetCharacterById(string id)
        {
            // An empty or unknown id yields doug rather than an error value.
            return ConstantsEnums.GetValueById(id, ID_PREFIX, Character.doug);
        }

        public static string GetCharacterId(Character character)
        {
            return ConstantsEnums.GetId(character, ID_PREFIX);
        }
    }
}
