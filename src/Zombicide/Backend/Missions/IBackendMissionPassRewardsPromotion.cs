using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
    /// <summary>
    /// An offer made during a mission pass: buying it gives one more opening of the reward cards.
    /// </summary>
    public interface IBackendMissionPassRewardsPromotion : IBuyable
    {
    }
}
