/*
 * Pairs a rarity with its order position within a mission pass.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
    public struct BackendMissionPassTransactionStateRarityItem
    {
        public int Order;
        public IRarity Rarity;
    }
}
