using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// Which survivor level each rank requires: the list "rank_required_character_levels" of its source, the level
    /// required by rank 1 first. A rank beyond the list requires the last level of the list.
    /// </summary>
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
            return requiredCharacterLevels[System.Math.Min(rankNumber, requiredCharacterLevels.Count) - 1];
        }
    }
}
