/*
 * Shows the end-of-mission screen. ShowResultScreen hides the in-game UI panels, then opens either
 * the detailed result window or a plain no-result window, depending on the game settings. Each
 * window gets its data through values installed by UIContainer into child objects.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
    public class ResultScreenManager
    {
        readonly AutoSaveManager _autoSaveManager;
        readonly BoardGameProgressManager _progressManager;

        public ResultScreenManager(
            AutoSaveManager autoSaveManager,
            BoardGameProgressManager progressManager)
        {
            _autoSaveManager = autoSaveManager;
            _progressManager = progressManager;
        }

        public void ShowResultScreen()
        {
            // Only a failed mission stops the time scale here.
            if(BoardGameController.Instance.MissionManager.MissionStatus == MissionStatus.Failed)
			{
				BoardGameController.Instance.TimeManager.StopTimeScale();
			}
            UIManager.Instance.CharacterUI.gameObject.SetActive(false);
            UIManager.Instance.GeneralBackUI.gameObject.SetActive(false);
            UIManager.Instance.GeneralFrontUI.gameObject.SetActive(false);
            // The flee window is closed so it cannot stay open over the result.
            UIWindowsManager.Instance.Close(UIWindowID.mission_flee);
            
            var gameSettings = BoardGameController.Instance.Settings;

            if (gameSettings.ResultEnabled)
            {
                var screen = UIWindowsManager.Instance.GetWindow(UIWindowID.mission_result);
                var resultScreen = screen.GetComponent<UIResultScreen>();
                screen.Open();

                // Data is installed after the window opens, under the result screen's transform.
                UIContainer<BoardGameProgressManager>
                    .InstallInChildren(resultScreen.transform, _progressManager);

                UIContainer<IBackendMission>
                    .InstallInChildren(resultScreen.transform, BoardGameController.Instance.Mission);

                UIContainer<IBackendMissionStaticInfo>
                    .InstallInChildren(resultScreen.transform, BoardGameController.Instance.Mission.StaticInfo);

                var characters = BoardGameController.Instance.BoardCharacters;
                Transform[] characterHolders = resultScreen.CharacterHolders;
                // Character holders are filled in board order, and holders beyond the character
                // count are hidden: 4 holders and 2 characters hide the last 2.
                for (int i = 0; i < characterHolders.Length; ++i)
                {
                    if (characters.Count > i)
                    {
                        UIContainer<IBoardCharacter>
                            .InstallInChildren(characterHolders[i], characters[i]);
                    }
                    else
                    {
                        characterHolders[i].gameObject.SetActive(false);
                    }
                }

                Transform[] immediateRewards = resultScreen.ImmediateRewards;
                IList<BackendItemCount<ICurrency>> immediateMissionRewards 
                    = _progressManager.Mission.GetMissionPassImmediateRewards();
                // Every reward slot receives a currency, or null when there is no reward for it,
                // but only slots with a reward receive the count. So 3 slots and 2 rewards leave
                // the third slot with a null currency and no count.
                for (int i = 0; i < immediateRewards.Length; ++i)
                {
                    UIContainer<ICurrency>.InstallInChildren(immediateRewards[i],
                        immediateMissionRewards.Count > i ? immediateMissionRewards[i].Item : null);
                    if (immediateMissionRewards.Count > i)
                    {
                        UIContainer<BackendItemCount<ICurrency>>.InstallInChildren(immediateRewards[i],
                            immediateMissionRewards[i]);
                    }
                }

                // Weapons found during searches are passed to the whole screen as one collection.
                UIContainer<IEnumerable<IWeapon>>.InstallInChildren(resultScreen.transform,
                    _progressManager.WeaponsFoundInSearch);
            }
            else
            {
                // The plain window gets only the progress, the mission and its static info, with
                // no characters, rewards or weapons.
                var noResultScreen = UIWindowsManager.Instance.GetWindow(UIWindowID.mission_no_result);
                noResultScreen.Open();

                UIContainer<BoardGameProgressManager>
                    .InstallInChildren(noResultScreen, _progressManager);

                UIContainer<IBackendMission>
                    .InstallInChildren(noResultScreen, BoardGameController.Instance.Mission);

                UIContainer<IBackendMissionStaticInfo>
                    .InstallInChildren(noResultScreen, BoardGameController.Instance.Mission.StaticInfo);
            }
        }
    }
}
