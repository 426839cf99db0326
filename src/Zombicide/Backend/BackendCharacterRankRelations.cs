/*
 * Maps a rank number to the character level that rank requires, using a list of levels read from
 * the source.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend
{
    public class BackendCharacterRankRelations
    {
        private const string PROPERTY_KEY_FOR_REQUIRED_CHARACTER_LEVELS = "rank_required_character_levels";

        private readonly List<int> requiredCharacterLevels;

        public BackendCharacterRankRelations(IDictionary<string, object> source)
        {
            requiredCharacterLevels = BackendHelpers.GetIntsListSafely(source, PROPERTY_KEY_FOR_REQUIRED_CHARACTER_LEVELS) ?? new List<int>();
        }

        public int GetRequredCharacterLevel(int rankNumber)
        {
            if (requiredCharacterLevels.Count == 0 || rankNumber <= 0)
            {
                return 0;
            }
            // Ranks past the end of the list reuse its last entry. Example: with levels [1, 5,
            // 10], rank 2 gives 5 and rank 7 gives 10. A rank of 0 or less, or an empty list,
            // gives 0.
            return requiredCharacterLevels[System.Math.Min(rankNumber, requiredCharacterLevels.Count) - 1];
        }
    }
}
