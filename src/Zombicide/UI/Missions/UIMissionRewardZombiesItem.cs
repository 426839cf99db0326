/*
 * Bundles a mission, its zombie reward controller, a zombie index and the transform that holds the
 * cards.
 */
using Selrolor.Zombicide.Backend.Missions;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Missions
{
    public struct UIMissionRewardZombiesItem
    {
        public Transform CardsHolder;
        public IBackendMission Mission;
        public UIMissionRewardZombiesController ZombieController;
        public int ZombieIndex;
    }
}
