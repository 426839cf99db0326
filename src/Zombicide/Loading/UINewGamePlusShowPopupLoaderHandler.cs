/*
 * When all chapter missions are completed and the new game popup was not shown before, opens it
 * and records that it was shown.
 */
using UnityEngine;
using Selrolor.Zombicide.UI.Chapters.Helpers;

namespace Selrolor.Zombicide.Loading {
	public class UINewGamePlusShowPopupLoaderHandler : LoaderHandler {

		protected override void Execution() {

			// Check for NewGamePlus
			if (Selrolor.Zombicide.Tools.Singleton<Selrolor.Zombicide.Backend.BackendManager>.Instance.Data.Chapters.AreAllMissionsCompleted() && !NewGamePlusHelpers.WasNewGamePopupShown()) {

				UI.UIWindowsManager winManager = UI.UIWindowsManager.Instance;

				if (winManager == null) {
					// Without a windows manager it returns before Done, leaving the step
					// unfinished.
					return;
				}

				winManager.Open(UI.UIWindowID.new_game);
				NewGamePlusHelpers.MarkNewGamePopupAsShown();
			}

			Done();
		}

	}
}
