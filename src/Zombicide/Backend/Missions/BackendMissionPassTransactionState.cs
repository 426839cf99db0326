/*
 * Snapshot of a mission pass reward transaction. It holds the active and pending flags, the
 * openings and rarities involved, and remaining versus total counts.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Missions
{
    public struct BackendMissionPassTransactionState
    {
        public bool IsRewardPending;
        public bool IsTransactionActive;
        public int RewardsMaxCount;
        public IList<BackendMissionPassTransactionStateOpeningItem> RewardsOpenings;
        public IList<BackendMissionPassTransactionStateRarityItem> RewardsRarities;

        /// <summary>
        /// The Remain and Total pairs support progress displays, for example 2 remaining openings
        /// out of 5 in total.
        /// </summary>
        public int RemainAvailableOpeningsCount;
        public int RemainRewardsCount;

        public int TotalAvailableOpeningsCount;
        public int TotalRewardsCount;
    }
}
