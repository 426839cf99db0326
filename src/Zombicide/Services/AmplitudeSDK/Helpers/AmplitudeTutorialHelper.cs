/*
 * Takes the tutorial to be the first mission of the first story chapter in the backend data. It
 * answers whether a mission id is that tutorial and whether the tutorial has been passed.
 */
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Helpers
{
    public static class AmplitudeTutorialHelper
    {
        private static IBackendMission GetTutorialMission()
        {
            BackendManager backendManager = Singleton<BackendManager>.Instance;
            // Any missing piece of backend data gives null, so the checks below answer false
            // unless the tutorial is disabled.
            if (backendManager == null || backendManager.Data == null || backendManager.Data.Chapters == null)
            {
                return null;
            }

            IBackendChapter storyChapter = backendManager.Data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).FirstOrDefault();
            return storyChapter != null ? storyChapter.Missions.FirstOrDefault() : null;
        }

        public static bool IsTutorialMission(string missionId)
        {
            IBackendMission tutorialMission = GetTutorialMission();
            // Ids are compared ordinally and case-sensitively; a null or empty id never matches.
            return tutorialMission != null && !string.IsNullOrEmpty(missionId) && string.Equals(((IId)tutorialMission).Id, missionId);
        }

        public static bool IsTutorialComplete()
        {
            // With the tutorial disabled it counts as complete without reading backend data.
            if (Parameters.DisabledTutorial)
            {
                return true;
            }

            IBackendMission tutorialMission = GetTutorialMission();
            return tutorialMission != null && tutorialMission.IsMissionPassed;
        }
    }
}
