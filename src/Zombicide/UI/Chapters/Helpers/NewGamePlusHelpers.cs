/*
 * Stores in player prefs whether the new game popup has been shown, as 1 for shown and 0 for not
 * shown.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Chapters.Helpers
{
    public static class NewGamePlusHelpers
    {
        private static string NEW_GAME_POPUP_SHOWN_KEY = "NewGamePopupShown";

        public static void MarkNewGamePopupAsShown()
        {
            PlayerPrefs.SetInt(NEW_GAME_POPUP_SHOWN_KEY, 1);
        }

        public static bool WasNewGamePopupShown()
        {
            // An unset key reads as 0, so the popup counts as not shown until marked.
            return PlayerPrefs.GetInt(NEW_GAME_POPUP_SHOWN_KEY, 0) == 1;
        }

        public static void MarkNewGamePopupAsNotShown()
        {
            PlayerPrefs.SetInt(NEW_GAME_POPUP_SHOWN_KEY, 0);
        }
    }
}
