/*
 * One reward opening in a mission pass: its pending flag, the rarity entry it belongs to, and its
 * counted reward.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
    public struct BackendMissionPassTransactionStateOpeningItem
    {
        public bool IsPending;
        public BackendMissionPassTransactionStateRarityItem RarityItem;
        public BackendItemCount<IId> Reward;
    }
}
