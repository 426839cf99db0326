/*
 * Builds the reward settings for a finished board game, hands them to the mission as a pass or a
 * fail, and then removes the autosave. Zombie-drop food is always credited. Search results,
 * collected food and the perfect-run flag count only on success. EndBoardGame returns a promise
 * that rejects at once if the board controller is missing, or if the scavenge service is missing
 * on a scavenge mission.
 */
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Missions;
using RSG;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide
{
    public class BoardGameEndFlowHandler : MonoBehaviour
    {
        private const string FOOD_CURRENCY_ID = "mn_food";

        public IPromise EndBoardGame()
        {
            var boardController = BoardGameController.Instance;
            if (null == boardController) return Promise.Rejected(new System.InvalidOperationException("Board controller is not defined"));

            bool isMissionSucces = boardController.ProgressManager.MissionStatus == Ingame.Missions.MissionStatus.Succseed;
            BackendMissionPassSettings missionPassSettings = new BackendMissionPassSettings();
            int foodCount = 0;
            foodCount += boardController.ProgressManager.ZombieDropIngame;
            if (isMissionSucces)
            {
                // Each occurrence adds one to its item's count, so search results a, b, a give a:2
                // and b:1.
                foreach (var item in boardController.ProgressManager.SearchResultsIngame)
                {
                    if (!missionPassSettings.AddedItems.ContainsKey(item))
                    {
                        missionPassSettings.AddedItems[item] = 1;
                    }
                    else
                    {
                        missionPassSettings.AddedItems[item]++;
                    }
                }
                foodCount += boardController.ProgressManager.FoodCollectedIngame;
                SaveInfoIfCompletedPerfectly();
            }
            // Food is added only when the total is positive, so a run with no food leaves no food
            // entry.
            if (foodCount > 0)
            {
                missionPassSettings.AddedItems.Add(FOOD_CURRENCY_ID, foodCount);
            }
            if (boardController.Mission is IBackendMissionScavenge)
            {
                var scavengeService = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data.Scavenge : null;
                if (null == scavengeService) return Promise.Rejected( new System.InvalidOperationException("Scavenge service is not defined"));
                scavengeService.SetDifficulty(boardController.AutoSaveManager.scavengeDifficulty);
            }
            // RemoveSave is chained after the pass or fail call, so the save is removed only once
            // that call resolves; a rejection skips the removal.
            return Promise.Resolved().Then(() =>
            {
                return isMissionSucces ? boardController.Mission.BeginMissionPassTransaction(missionPassSettings) : boardController.Mission.FailMissionPass(missionPassSettings);
            }).Then(() => boardController.AutoSaveManager.RemoveSave());
        }

        private void SaveInfoIfCompletedPerfectly()
        {
            // True when no character is injured or dead, which includes an empty character list;
            // this method only ever sets the flag to true.
            var playersCompletedWithOutInjurie = BoardGameController.Instance.BoardCharacters.Where(x => x.Health.IsInjured || x.Health.IsDead).Count() == 0;
            if (playersCompletedWithOutInjurie)
            {
                BoardGameController.Instance.Mission.SetPassedPerfectly(true);
            }
        }
    }
}
