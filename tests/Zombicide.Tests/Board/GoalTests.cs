using System.Linq;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Tools;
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

            var next = TestPlayer.Create(folder);
            TestPlayer.Boot(next);
            Assert.Equal("RewardScene", next.LoadedScene);
        }
    }
}
