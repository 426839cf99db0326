using Selrolor.Jaldator.Backend.Missions;
using Selrolor.Jaldator.UI;

namespace Selrolor.Jaldator.Ingame.UI
{
    public class UIResultScreenRewardAvailability : UIAvailability<BoardGameProgressManager>
    {
        protected override bool GetAvailability()
        {
            return Data != null && Data.MissionStatus == Missions.MissionStatus.Succseed;
        }
    }
}
