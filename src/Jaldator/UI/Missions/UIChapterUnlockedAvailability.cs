using Selrolor.Jaldator.Backend.Missions;
using Selrolor.Jaldator.UI.Chapters;

namespace Selrolor.Jaldator.UI.Missions
{
    public class UIChapterUnlockedAvailability : UIAvailability<UIChapterData>
    {
        protected override bool GetAvailability()
        {
            if (Parameters.DisabledMissionsProgressRestrictions)
            {
                return true;
            }
            
            return !Data.IsLocked;
        }
    }
}
