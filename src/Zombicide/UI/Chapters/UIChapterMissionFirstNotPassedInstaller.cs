/*
 * Finds the first mission in the installed chapter's list that is not passed and installs it into
 * child views.
 */
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterMissionFirstNotPassedInstaller : UIView<IBackendChapter>
    {
        public override void Refresh()
        {
            if (Data == null)
            {
                return;
            }

            var missions = Data.Missions;
            // If every mission is passed or the list is empty, first stays null, and null is what
            // gets installed into the children.
            IBackendMission first = null;
            
            foreach (var mission in missions)
            {
                if (!mission.IsMissionPassed)
                {
                    first = mission;
                    break;
                }
            }
            
            InstallInChildren(first);
        }
    }
}
