/*
 * Shows rewards only when data exists and the mission status is Succseed; any other status, or no
 * data, hides them.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIResultScreenRewardAvailability : UIAvailability<BoardGameProgressManager>
    {
        protected override bool GetAvailability()
        {
            return Data != null && Data.MissionStatus == Ingame.Missions.MissionStatus.Succseed;
        }
    }
}
