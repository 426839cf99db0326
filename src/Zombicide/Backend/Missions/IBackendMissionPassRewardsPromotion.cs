/*
 * Lets mission-pass reward promotions be handled as buyable and adds nothing else.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
    public interface IBackendMissionPassRewardsPromotion : IBuyable
    {
    }
}
