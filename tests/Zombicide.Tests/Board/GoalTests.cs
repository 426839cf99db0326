/*
 * Plays the first mission from a new player's start to a win and follows what comes after it. The
 * result screen leads to the reward scene, a zombie card opens one reward, the end button returns
 * to the camp, and the camp's reset must keep the currencies. All other missions are completed
 * first so this one is the last; the mission pass transaction must be active in the reward scene
 * and closed with the mission passed back in the camp.
 */
using System.Linq;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Missions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;
using Zombicide.Tests.CampUI;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class GoalTests
    {
        // The weapon the search finds is added with the mission's pass; the other missions passed, this one is the last and the
        // camp offers New Game+ once its pass is ended
        [Fact]
        public void ReachingTheExitWinsAndTheResultScreenGoesOnToTheMissionsRewardsThenIntoTheCamp()
        {
            var game = BoardGame.Play(firstStart: true);
            var survivor = game.BoardPlayerTurn.CurrentCharacter;
            // The exit zone is found through the token that ExitSetter assigns.
            var exit = Object.FindObjectOfType<ExitSetter>().GetAssignedToken().GetZone();
            var data = Singleton<BackendManager>.Instance.Data;
            // Counted before the search so the found weapon shows up as one more.
            int weapons = data.Weapons.Count;
            var mission = game.Mission;
            // Every mission except this one is marked complete.
            foreach (var other in data.Chapters.GetAllMissions().Where(m => m != mission)) other.CompleteMission().Done();
            // the goal bar shows the current goal's text with its count, then the next goal's
            var goalText = Object.FindObjectOfType<MissionGoalDisplay>().GetComponentsInChildren<UIFormatedText>(true).Single();
            Assert.Equal("Objectives to collect: 1", goalText.text);

            // Search, then collect; the collected objective moves the goal on to the exit.
            BoardGame.Act(game.BoardPlayerTurn, ActionType.Search).OnClicked();
            BoardGame.Act(game.BoardPlayerTurn, ActionType.Collect).OnClicked();
            // Waits until an action targeting the exit zone is offered and the turn is idle.
            Runtime.RunUntil(() => !game.BoardPlayerTurn.IsWorking && OnBoardUIManager.Instance.ShownActions.Any(x => x.AssignedElement == exit), 600);
            Assert.Equal("Reach the exit", goalText.text);
            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Move && x.AssignedElement == exit).OnClicked();
            // The result screen may show before its button does, so the wait looks for the button.
            Assert.True(Runtime.RunUntil(() => Object.FindObjectOfType<UIResultScreen>()?.GetComponentInChildren<Button>() != null, 600));

            Assert.Same(exit, survivor.GetZone());
            Assert.Equal(GameTurn.GameOver, game.GameTurn);
            Assert.Equal(MissionStatus.Succseed, game.ProgressManager.MissionStatus);
            Object.FindObjectOfType<UIResultScreen>().GetComponentInChildren<Button>().onClick.Invoke();
            Runtime.RunUntil(() => SceneManager.GetActiveScene().name == "RewardScene", 300);

            BoardGame.AssertNoErrors();
            Assert.Equal("RewardScene", SceneManager.GetActiveScene().name);
            Assert.True(mission.IsMissionPassTransactionActive);
            Assert.Equal(weapons + 1, data.Weapons.Count);
            // Once the mission has ended there is no autosave left to resume.
            Assert.False(data.AutoSave.IsExist);

            // a zombie card opens one of the pass's rewards and shows its card, the end button ends the pass into the camp
            var zombies = Object.FindObjectOfType<UIMissionRewardZombiesController>();
            Runtime.RunUntil(() => zombies.Data != null, 100);
            var remain = mission.GetMissionPassTransactionState().RemainRewardsCount;
            var cards = zombies.GetComponentsInChildren<UIMissionPassOpenRewardPromisedAction>();
            // One card per remaining reward, capped by the card positions; for example 5 remaining
            // rewards and 3 positions give 3 cards.
            Assert.Equal(System.Math.Min(remain, zombies.ZombieFrontPositions.Length), cards.Length);
            var opened = false;
            cards[0].OnResolvedEvent.AddListener(() => opened = true);
            // Opened cards go under the sibling Cards object, which is empty before the first
            // open.
            var holder = zombies.transform.parent.Find("Cards");
            Assert.Equal(0, holder.childCount);
            cards[0].GetComponent<Button>().onClick.Invoke();
            Runtime.RunUntil(() => opened, 100);
            // Opening a card spends exactly one reward.
            Assert.Equal(remain - 1, mission.GetMissionPassTransactionState().RemainRewardsCount);
            Assert.Equal(1, holder.childCount);
            // Single fails if the scene doesn't hold exactly one EndButton.
            Object.FindObjectsOfType<Button>().Single(button => button.name == "EndButton").onClick.Invoke();
            // Arriving in the camp is detected by the new_game window being open.
            Runtime.RunUntil(() => UIWindowsManager.Instance != null && UIWindowsManager.Instance.IsOpened(UIWindowID.new_game), 300);
            Assert.Equal("OutGameScene", SceneManager.GetActiveScene().name);
            Assert.False(mission.IsMissionPassTransactionActive);
            Assert.True(mission.IsMissionPassed);

            // its reset keeps the rewards
            var held = data.Currencies.Values.Select(currency => currency.Count).ToList();
            CampScreensTests.Click(UIWindowsManager.Instance.CurrentWindow, "ResetButton");
            Runtime.RunUntil(() => !mission.IsMissionPassed, 100);
            Assert.False(mission.IsMissionPassed);
            Assert.Equal(held, data.Currencies.Values.Select(currency => currency.Count).ToList());
        }
    }
}
