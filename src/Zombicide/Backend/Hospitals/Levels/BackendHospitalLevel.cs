/*
 * Parses one hospital level's healing rate and slot count from a dictionary, and tags it with a
 * level number supplied by the caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Hospitals.Levels
{
    public class BackendHospitalLevel : IBackendHospitalLevel
    {
        private const string PROPERTY_KEY_FOR_HEALING_RATE = "healing_rate";
        private const string PROPERTY_KEY_FOR_SLOTS_COUNT = "slots_count";


        public BackendHospitalLevel(IDictionary<string, object> source, int number)
        {
            Number = number;

            // With a null source, HealingRate and SlotsCount stay at their default 0, but Number
            // is still set.
            if (source == null)
            {
                return;
            }

            var healingRate = source.GetIntSafely(PROPERTY_KEY_FOR_HEALING_RATE);
            // Missing values become 0 and negative values are raised to 0; for example -3 gives 0
            // and 5 stays 5.
            HealingRate = Mathf.Max(healingRate.HasValue ? healingRate.Value : 0, 0);

            var slotsCount = source.GetIntSafely(PROPERTY_KEY_FOR_SLOTS_COUNT);
            SlotsCount = Mathf.Max(slotsCount.HasValue ? slotsCount.Value : 0, 0);
        }


        public int HealingRate { get; private set; }
        public int SlotsCount { get; private set; }
        public int Number { get; private set; }
    }
}
