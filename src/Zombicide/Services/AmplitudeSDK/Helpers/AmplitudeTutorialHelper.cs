using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Helpers
{
    /// <summary>
    /// Tutorial facts for the analytics: the tutorial mission is the first mission of the story chapters
    /// </summary>
    public static class AmplitudeTutorialHelper
    {
        private static IBackendMission GetTutorialMission()
        {
            BackendManager backendManager = Singleton<BackendManager>.Instance;
            if (backendManager == null || backendManager.Data == null || backendManager.Data.Chapters == null)
            {
                return null;
            }

            IBackendChapter storyChapter = backendManager.Data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).FirstOrDefault();
            return storyChapter != null ? storyChapter.Missions.FirstOrDefault() : null;
        }

        /// <summary>
        /// Whether the mission is the tutorial mission
        /// </summary>
        public static bool IsTutorialMission(string missionId)
        {
            IBackendMission tutorialMission = GetTutorialMission();
            return tutorialMission != null && !string.IsNullOrEmpty(missionId) && string.Equals(((IId)tutorialMission).Id, missionId);
        }

        /// <summary>
        /// Whether the tutorial is over: disabled, or its mission passed
        /// </summary>
        public static bool IsTutorialComplete()
        {
            if (Parameters.DisabledTutorial)
            {
                return true;
            }

            IBackendMission tutorialMission = GetTutorialMission();
            return tutorialMission != null && tutorialMission.IsMissionPassed;
        }
    }
}
