/*
 * Reports availability only for a mission whose data flags it as the final one in its chapter.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.UI.Chapters;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIChapterMissionFinalAvailability : UIAvailability<UIChapterMissionData>
    {
        protected override bool GetAvailability()
        {
            return Data.IsFinalMission;
        }
    }
}
