/*
 * Sets up the mission's flee option when the game starts. If the board settings allow fleeing, the
 * flee popup's confirm button ends the game with a Flee status. Otherwise the top bar's flee and
 * settings buttons are hidden.
 */
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
    public class BoardGameFleeManager
    {
        private MissionManager _missionManager;
        private BoardGameController _boardController;


        public BoardGameFleeManager(MissionManager missionManger, BoardGameController boardGameController)
        {
            _missionManager = missionManger;
            _boardController = boardGameController;
            // Setup waits for OnGameStart, which StartGame raises after it initialises the mission
            // manager.
            _boardController.OnGameStart += Init;
        }

        private void Init()
        {
            if (_boardController.Settings.FleeEnabled)
            {
                var window = UIWindowsManager.Instance.GetWindow(UIWindowID.mission_flee);
                if (null == window)
                {
                    // Without the flee window, nothing is wired.
                    return;
                }
                var confirmButton = window.GetComponent<UIFleePopup>().ConfirmButton;
                // Clears earlier listeners so that Flee is attached only once.
                confirmButton.onClick.RemoveAllListeners();
                confirmButton.onClick.AddListener(Flee);
            }
            else
            {
                var uiManager = UI.UIManager.Instance;
                uiManager.GeneralFrontUI.UITopBarMenu.FleeButton.gameObject.SetActive(false);
                uiManager.GeneralFrontUI.UITopBarMenu.SettingsButton.gameObject.SetActive(false);
            }
        }

        private void Flee()
        {
            // The status is set before GameOver so the closing sequence sees Flee.
            _missionManager.MissionStatus = MissionStatus.Flee;
            _boardController.GameOver();
        }
    }
}
