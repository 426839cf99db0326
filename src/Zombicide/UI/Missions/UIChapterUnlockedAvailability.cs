/*
 * Reports a chapter as available when it is not locked, or always when the
 * DisabledMissionsProgressRestrictions parameter is set.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.UI.Chapters;

namespace Selrolor.Zombicide.UI.Missions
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
