/*
 * When a chapter is installed, installs its first not-passed mission and that mission's static
 * info into the children. A null chapter, or one whose missions are all passed, installs nothing.
 */
using Selrolor.Zombicide.Backend.Chapters;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterNextMissionInstaller : UIContainer<IBackendChapter>
    {
        protected override void OnInstall(IBackendChapter value)
        {
            if (value == null)
            {
                return;
            }
            
            var missions = value.Missions;

            foreach (var mission in missions)
            {
                if (!mission.IsMissionPassed)
                {
                    this.InstallInChildren(mission);
                    this.InstallInChildren(mission.StaticInfo);
                    break;
                }
            }
        }
    }
}
