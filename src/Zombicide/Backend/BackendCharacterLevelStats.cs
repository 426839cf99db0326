/*
 * Reads a character level's numeric stats and the two-hands flag from one source dictionary, once,
 * at construction.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    public class BackendCharacterLevelStats : ICharacterLevelStats
    {
        private const string PROPERTY_KEY_FOR_BOOSTERS_CAPACITY = "boosters_capacity";
        private const string PROPERTY_KEY_FOR_CRATES_CAPACITY = "crates_capacity";
        private const string PROPERTY_KEY_FOR_DAMAGE_BONUS = "damage_bonus";
        private const string PROPERTY_KEY_FOR_HEALTH = "health";
        private const string PROPERTY_KEY_FOR_TWO_HANDS = "two_hands";

        public BackendCharacterLevelStats(IDictionary<string, object> source)
        {
            // Each value falls back to 0, or to false for TwoHands, when the helper gives no value
            // for its key. A level whose source has no stats therefore gives no bonuses.
            BoostersCapacity = BackendHelpers.GetIntSafely(source, PROPERTY_KEY_FOR_BOOSTERS_CAPACITY) ?? 0;
            CratesCapacity = BackendHelpers.GetIntSafely(source, PROPERTY_KEY_FOR_CRATES_CAPACITY) ?? 0;
            DamageBonus = BackendHelpers.GetIntSafely(source, PROPERTY_KEY_FOR_DAMAGE_BONUS) ?? 0;
            Health = BackendHelpers.GetIntSafely(source, PROPERTY_KEY_FOR_HEALTH) ?? 0;
            TwoHands = BackendHelpers.GetBoolSafely(source, PROPERTY_KEY_FOR_TWO_HANDS) ?? false;
        }

        public int BoostersCapacity { get; private set; }
        public int CratesCapacity { get; private set; }
        public int DamageBonus { get; private set; }
        public int Health { get; private set; }
        public bool TwoHands { get; private set; }
    }
}
