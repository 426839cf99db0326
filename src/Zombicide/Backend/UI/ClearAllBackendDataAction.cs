/*
 * Deletes saved profile data and resets one-time UI flags and per-mission perfect-pass flags, then
 * requests a project restart.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Chapters.Helpers;
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Backend.UI
{
    public class ClearAllBackendDataAction : BasicAction
    {
		public override void Execute()
		{
			ES2NoAlloc.Delete("Playlive/Profiles/");
			ES2NoAlloc.Delete("Profile");
			UIOneTimeWindowsManager.SetWindowAsNotSeen(UIWindowID.landing_page);

			NewGamePlusHelpers.MarkNewGamePopupAsNotShown();
			// Each mission held in backend data is reset to not passed perfectly.
			foreach (KeyValuePair<string, Backend.Missions.IBackendMission> missionKV in Singleton<BackendManager>.Instance.Data.Missions)
			{
				missionKV.Value.SetPassedPerfectly(false);
			}

			// The restart is requested only after all the resets above.
			ProjectRestarter.RequestRestart(null);
		}	
    }
}
