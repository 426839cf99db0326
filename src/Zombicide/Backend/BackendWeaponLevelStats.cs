/*
 * Turns a server record into a weapon level's combat stats, all set once in the constructor and
 * read-only afterward. Numeric and flag fields are read by key with the safe helpers, so a missing
 * key yields 0 or false. The precision profile is instead looked up by name in the precision table
 * held in backendData's weapon settings.
 */
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    public class BackendWeaponLevelStats : BackendEntity, IWeaponLevelStats
    {
        private const string PROPPERTY_KEY_FOR_ACCURACY = "accuracy";
        private const string PROPPERTY_KEY_FOR_CRITICAL = "critical";
        private const string PROPPERTY_KEY_FOR_DAMAGE = "damage";
        private const string PROPPERTY_KEY_FOR_DICE = "dice";
        private const string PROPPERTY_KEY_FOR_MAXRANGE = "max_range";
        private const string PROPPERTY_KEY_FOR_MINRANGE = "min_range";
        private const string PROPPERTY_KEY_FOR_PRECISION = "precision";
        private const string PROPPERTY_KEY_FOR_ATTACKNOISE = "attack_noise";
        private const string PROPPERTY_KEY_FOR_GUNBLADE = "gunblade";
        private const string PROPPERTY_KEY_FOR_DUAL = "dual";
        private const string PROPPERTY_KEY_FOR_OPENDOOR = "open_door";
        private const string PROPPERTY_KEY_FOR_OPENNOISE = "open_noise";
        private const string PROPPERTY_KEY_FOR_RELOAD = "reload";
        



        public BackendWeaponLevelStats(IDictionary<string, object> serverItem, BackendData backendData) : base(serverItem)
        {
            // Accuracy and open-door accuracy are floored at 0, so a server value of -0.2 becomes
            // 0; the integer fields are kept as sent.
            Accuracy = Mathf.Max((float)BackendHelpers.GetDecimalSafely(serverItem, PROPPERTY_KEY_FOR_ACCURACY), 0);
            Critical = BackendHelpers.GetIntSafely(serverItem, PROPPERTY_KEY_FOR_CRITICAL) ?? 0;
            Damage = BackendHelpers.GetIntSafely(serverItem, PROPPERTY_KEY_FOR_DAMAGE) ?? 0;
            Dice = BackendHelpers.GetIntSafely(serverItem, PROPPERTY_KEY_FOR_DICE) ?? 0;
            MaxRange = BackendHelpers.GetIntSafely(serverItem, PROPPERTY_KEY_FOR_MAXRANGE) ?? 0;
            MinRange = BackendHelpers.GetIntSafely(serverItem, PROPPERTY_KEY_FOR_MINRANGE) ?? 0;
            // backendData and its Weapons.Settings are dereferenced here, so they must be
            // non-null; the record's precision string is only a key into the shared Precisions
            // table, and the result is whatever GetValueSafely returns for that key.
            Precision = BackendHelpers.GetValueSafely(
                backendData.Weapons.Settings.Precisions,
                BackendHelpers.GetStringSafely(serverItem, PROPPERTY_KEY_FOR_PRECISION)
            );
            OpenDoorAccuracy = Mathf.Max((float)BackendHelpers.GetDecimalSafely(serverItem, PROPPERTY_KEY_FOR_OPENDOOR), 0);

            // Each flag defaults to false when GetBoolSafely gives no value for its key.
            AttackNoise = BackendHelpers.GetBoolSafely(serverItem, PROPPERTY_KEY_FOR_ATTACKNOISE) ?? false;
            Gunblade = BackendHelpers.GetBoolSafely(serverItem, PROPPERTY_KEY_FOR_GUNBLADE) ?? false;
            Dual = BackendHelpers.GetBoolSafely(serverItem, PROPPERTY_KEY_FOR_DUAL) ?? false;
            OpenNoise = BackendHelpers.GetBoolSafely(serverItem, PROPPERTY_KEY_FOR_OPENNOISE) ?? false;
            Reload = BackendHelpers.GetBoolSafely(serverItem, PROPPERTY_KEY_FOR_RELOAD) ?? false;
        }

        public float Accuracy { get; private set; }
        public int Critical { get; private set; }
        public int Damage { get; private set; }
        public int Dice { get; private set; }
        public int MaxRange { get; private set; }
        public int MinRange { get; private set; }

		/// <summary>
		/// Read from the open_door key, not from accuracy.
		/// </summary>
		public float OpenDoorAccuracy { get; private set; }
        public IWeaponLevelPrecision Precision { get; private set; }

        public bool AttackNoise { get; private set; }
        public bool Gunblade { get; private set; }
        public bool Dual { get; private set; }
        public bool OpenNoise { get; private set; }
        public bool Reload { get; private set; }
    }
}
