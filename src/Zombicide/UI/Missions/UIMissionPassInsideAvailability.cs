/*
 * Reports availability only when the installed mission's pass rewards include at least one rarity
 * whose Metal is not broneze. With no mission or no rarities it reports unavailable.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI;
using System.Linq;
using UnityEngine;
namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionPassInsideAvailability : UIAvailability<IBackendMission>
    {
        protected override bool GetAvailability()
        {
            if(Data == null)
            {
                return false;
            }

            var state = Data.GetMissionPassTransactionState();
            if (state.RewardsRarities == null)
            {
                return false;
            }
            var cHightestRarity = state.RewardsRarities.Select(ri => ri.Rarity).FirstOrDefault(rarity => rarity != null && rarity.Metal != ConstantsRarities.Metals.broneze);

            return cHightestRarity != null;
        }
    }
}
