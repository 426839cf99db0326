/*
 * One mission pass step for the UI: the backend mission, its rarity item, reward index, card
 * holder transform and restored flag.
 */
using Selrolor.Zombicide.Backend.Missions;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Missions
{
    public struct UIMissionPassStep
    {
        public Transform CardsHolder;
        public bool IsRestored;
        public IBackendMission Mission;
        public BackendMissionPassTransactionStateRarityItem RarityItem;
        public int RewardIndex;
    }
}
