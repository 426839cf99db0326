/*
 * Opens the mission flee window when the UI action runs. A windows manager and a mission manager
 * must exist, the mission must still be ongoing, and the game settings must allow fleeing;
 * otherwise it returns silently.
 */
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIOpenFleeAction : UIAction
    {
        protected override void Execution()
        {
            var windowsManager = UIWindowsManager.Instance;

            if (null == windowsManager)
            {
                return;
            }

            var manager = BoardGameController.Instance != null ? BoardGameController.Instance.MissionManager : null;
            if (manager == null)
            {
                return;
            }

            // Any status other than OnGoing keeps the window closed.
            if (manager.MissionStatus != Ingame.Missions.MissionStatus.OnGoing)
            {
                return;
            }

            if (!BoardGameController.Instance.Settings.FleeEnabled)
            {
                return;
            }

            windowsManager.Open(UIWindowID.mission_flee);
        }
    }
}
