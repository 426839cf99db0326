/*
 * Resets progress on every mission the backend lists. Once all the reset promises resolve, it
 * refreshes the camp window's chapter list and marks the new-game popup as not shown.
 */
using System.Linq;
using Selrolor.Zombicide.UI.Chapters.Helpers;
using RSG;

namespace Selrolor.Zombicide.UI.Camp
{
    public class UIResetMissionsProgressAction : UIAction
    {
        protected override void Execution()
        {
            // Starting from a resolved promise lets ThenAll wait on one reset promise per mission,
            // so the refresh and the popup flag run only after every reset has finished.
            Promise
                .Resolved()
                .ThenAll(() => Tools.Singleton<Backend.BackendManager>.Instance.Data.Chapters.GetAllMissions().Select(m => m.ResetMission()))
                .Done(r =>
                {
                    RefreshCamp();
                    NewGamePlusHelpers.MarkNewGamePopupAsNotShown();
                });
        }

        private void RefreshCamp()
        {
            // If there is no window manager or no camp window, nothing is refreshed.
            var camp = UIWindowsManager.Instance != null ? UIWindowsManager.Instance.GetWindow(UIWindowID.camp) : null;

            if (camp != null)
            {
                var chapterListInstaller = camp.GetComponentInChildren<Chapters.UIChaptersListInstaller>();    
                chapterListInstaller.Refresh();
            }
        }
    }
}
