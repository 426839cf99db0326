using Selrolor.Jaldator.Backend.Missions;
using Selrolor.Jaldator.UI.Chapters;

namespace Selrolor.Jaldator.UI.Missions
{
    public class UIChapterMissionFinalAvailability : UIAvailability<UIChapterMissionData>
    {
        protected override bool GetAvailability()
        {
            return Data.IsFinalMission;
        }
    }
}
