/*
 * Reports a mission as available when its data says so, or always when the
 * DisabledMissionsProgressRestrictions parameter is set.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.UI.Chapters;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIChapterMissionCurrentAvailability : UIAvailability<UIChapterMissionData>
    {
        protected override bool GetAvailability()
        {
            if (Parameters.DisabledMissionsProgressRestrictions)
            { 
                return true;   
            }
            
            return Data.IsAvailable;
        }
    }
}
