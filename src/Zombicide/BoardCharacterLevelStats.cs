/*
 * Copies the capacity, damage bonus, health and two-hands stats of a backend level into a
 * board-side object. Only BoardHealth is writable, and Health reads it, so anything using the
 * interface sees the current mission health instead of the backend starting value.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.AssetBundles;
using Selrolor.Zombicide.UI.Constants;
using UnityEngine;


namespace Selrolor.Zombicide
{
    public class BoardCharacterLevelStats : ICharacterLevelStats
    {
        public int BoostersCapacity { get; private set; }
        public int CratesCapacity { get; private set; }
        public int DamageBonus { get; private set; }
        public int Health { get { return BoardHealth; } }
        public bool TwoHands { get; private set; }



        /// <summary>
        /// BoardCharacterHealth lowers and raises this value; nothing in this class limits its
        /// range.
        /// </summary>
        public int BoardHealth { get; set; }
        
        
        
        public BoardCharacterLevelStats(ICharacterLevelStats backendStats)
        {
            BoostersCapacity = backendStats.BoostersCapacity;
            CratesCapacity = backendStats.CratesCapacity;
            DamageBonus = backendStats.DamageBonus;
            // The backend health seeds BoardHealth, and BoardCharacterHealth records this starting
            // value as the most that healing can restore.
            BoardHealth = backendStats.Health;
            TwoHands = backendStats.TwoHands;
        }
    }
}
