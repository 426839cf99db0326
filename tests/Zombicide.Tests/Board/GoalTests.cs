using System.Linq;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Missions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class GoalTests
    {
        // The weapon the search finds is added with the mission's pass
        [Fact]
        public void ReachingTheExitWinsAndTheResultScreenPassesTheMissionIntoTheCamp()
        {
            var folder = TestPlayer.NewDataFolder();
            var game = BoardGame.Play(folder, firstStart: true);
            var survivor = game.BoardPlayerTurn.CurrentCharacter;
            var exit = Object.FindObjectOfType<ExitSetter>().GetAssignedToken().GetZone();
            var data = Singleton<BackendManager>.Instance.Data;
            int weapons = data.Weapons.Count;

            BoardGame.Act(game.BoardPlayerTurn, ActionType.Search).OnClicked();
            BoardGame.Act(game.BoardPlayerTurn, ActionType.Collect).OnClicked();
            Runtime.RunUntil(() => !game.BoardPlayerTurn.IsWorking && OnBoardUIManager.Instance.ShownActions.Any(x => x.AssignedElement == exit), 600);
            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Move && x.AssignedElement == exit).OnClicked();
            Assert.True(Runtime.RunUntil(() => Object.FindObjectOfType<UIResultScreen>() != null, 600));

            Assert.Same(exit, survivor.GetZone());
            Assert.Equal(GameTurn.GameOver, game.GameTurn);
            Assert.Equal(MissionStatus.Succseed, game.ProgressManager.MissionStatus);
            var mission = game.Mission;
            Object.FindObjectOfType<UIResultScreen>().GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
            Runtime.RunUntil(() => SceneManager.GetActiveScene().name == "OutGameScene", 300);

            BoardGame.AssertNoErrors();
            Assert.Equal("OutGameScene", SceneManager.GetActiveScene().name);
            Assert.True(mission.IsMissionPassTransactionActive);
            Assert.Equal(weapons + 1, data.Weapons.Count);
            Assert.False(data.AutoSave.IsExist);

            // the next start opens the pass's rewards: a zombie card opens one and shows its card, the end button ends the pass
            var next = TestPlayer.Create(folder, firstStart: true);
            mission = TestPlayer.Boot(next).Missions[((IId)mission).Id];
            Assert.Equal("RewardScene", next.LoadedScene);
            var zombies = Object.FindObjectOfType<UIMissionRewardZombiesController>();
            Runtime.RunUntil(() => zombies.Data != null, 100);
            var remain = mission.GetMissionPassTransactionState().RemainRewardsCount;
            var cards = zombies.GetComponentsInChildren<UIMissionPassOpenRewardPromisedAction>();
            Assert.Equal(System.Math.Min(remain, zombies.ZombieFrontPositions.Length), cards.Length);
            var opened = false;
            cards[0].OnResolvedEvent.AddListener(() => opened = true);
            var holder = zombies.transform.parent.Find("Cards");
            Assert.Equal(0, holder.childCount);
            cards[0].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            Runtime.RunUntil(() => opened, 100);
            Assert.Equal(remain - 1, mission.GetMissionPassTransactionState().RemainRewardsCount);
            Assert.Equal(1, holder.childCount);
            Object.FindObjectsOfType<UnityEngine.UI.Button>().Single(button => button.name == "EndButton").onClick.Invoke();
            Runtime.RunUntil(() => SceneManager.GetActiveScene().name == "OutGameScene", 200);
            Assert.False(mission.IsMissionPassTransactionActive);
            Assert.True(mission.IsMissionPassed);

            next = TestPlayer.Create(folder, firstStart: true);
            TestPlayer.Boot(next);
            Assert.Equal("OutGameScene", next.LoadedScene);
        }
    }
}
