/*
 * Reports available only when a mission is set and its pass transaction has openings remaining; a
 * missing mission or zero openings gives false.
 */
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardAvailability : UIAvailability<IBackendMission>
    {
        protected override bool GetAvailability()
        {
            if (Data == null) return false;

            var state = Data.GetMissionPassTransactionState();
            
            return state.RemainAvailableOpeningsCount > 0;
        }
    }
}
