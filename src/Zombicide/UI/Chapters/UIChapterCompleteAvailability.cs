/*
 * Reports a chapter as available only when it has data, has at least one mission, and every one of
 * its missions is passed.
 */
using Selrolor.Zombicide.Backend.Chapters;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterCompleteAvailability : UIAvailability<IBackendChapter>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
            {
                return false;
            }
            
            var missions = Data.Missions;

            // An empty mission list counts as not complete, so a chapter with no missions is never
            // reported as finished.
            if (missions.Count == 0)
            {
                return false;
            }

            foreach (var mission in missions)
            {
                if (!mission.IsMissionPassed)
                {
                    return false;
                }            
            }
            
            return true;
        }
    }
}
