/*
 * Splits a spawn card's zombie id at its first underscore into a species part and a type part.
 */
using System;

namespace Selrolor.Zombicide.Constants
{
    // A card's zombie id is its type, preceded by its species and "_" unless standard ("walker", "toxic_walker")
    public static class ConstantsSpawnDecks
    {
        private const string SEPARATOR = "_";

        public static ZombieSpecies GetZombieSpeciesById(string id)
        {
            int separator = id != null ? id.IndexOf(SEPARATOR, StringComparison.Ordinal) : -1;
            // No underscore or a null id means STANDARD; otherwise the leading part, upper-cased,
            // is parsed, and an unknown species logs and falls back to STANDARD.
            return separator < 0 ? ZombieSpecies.STANDARD : ConstantsEnums.GetValueById(id.Substring(0, separator).ToUpperInvariant(), null, ZombieSpecies.STANDARD);
        }

        public static ZombieType GetZombieTypeById(string id)
        {
            int separator = id != null ? id.IndexOf(SEPARATOR, StringComparison.Ordinal) : -1;
            string type = separator < 0 ? id : id.Substring(separator + SEPARATOR.Length);
            // For both "toxic_walker" and "walker" the type text is "WALKER"; null, empty or a
            // trailing underscore give OTHER.
            return string.IsNullOrEmpty(type) ? ZombieType.OTHER : ConstantsEnums.GetValueById(type.ToUpperInvariant(), null, ZombieType.OTHER);
        }
    }
}
