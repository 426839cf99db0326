/*
 * Starts the first mission as a new player and ends turns until the game is over or ten turns have
 * passed. It checks that the only survivor died, that the mission failed, and that the result
 * screen's end button leads to the camp without passing the mission or leaving its pass
 * transaction open. A second boot on the same data folder must open the camp rather than resume
 * the board.
 */
using System.Linq;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class MissionEndTests
    {
        [Fact]
        public void AllSurvivorsDeadEndsTheGameAndTheResultScreenFailsTheMissionPassIntoTheCamp()
        {
            var folder = TestPlayer.NewDataFolder();
            BoardGame.Load(folder, firstStart: true);
            var game = BoardGameController.Instance;
            // At most ten turns; each round waits for either a player turn with buttons or the
            // game over, and ends the turn only in the first case.
            for (int turn = 0; turn < 10 && game.GameTurn != GameTurn.GameOver; turn++)
            {
                Runtime.RunUntil(() => game.GameTurn == GameTurn.PlayerTurn && OnBoardUIManager.Instance.ShownActions.Count > 0 || game.GameTurn == GameTurn.GameOver, 3000);
                if (game.GameTurn == GameTurn.PlayerTurn) BoardGame.EndTurn();
            }
            Runtime.RunUntil(() => Object.FindObjectOfType<UIResultScreen>()?.GetComponentInChildren<UnityEngine.UI.Button>() != null, 600);

            // On a failure the result screen's first button is the end button.
            Assert.Equal("EndButton", Object.FindObjectOfType<UIResultScreen>().GetComponentInChildren<UnityEngine.UI.Button>().name);
            Assert.True(game.BoardInfoHolder.AllMapCharacters.Single().Health.IsDead);
            Assert.Equal(MissionStatus.Failed, game.ProgressManager.MissionStatus);
            // Kept so the mission can still be checked after the board scene is gone.
            var mission = game.Mission;
            Object.FindObjectOfType<UIResultScreen>().GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
            Runtime.RunUntil(() => SceneManager.GetActiveScene().name == "OutGameScene", 300);

            BoardGame.AssertNoErrors();
            Assert.Equal("OutGameScene", SceneManager.GetActiveScene().name);
            Assert.False(mission.IsMissionPassed);
            Assert.False(mission.IsMissionPassTransactionActive);

            var next = TestPlayer.Create(folder);
            TestPlayer.Boot(next);
            // With no session left to resume, the next start goes to the camp.
            Assert.Equal("OutGameScene", next.LoadedScene);
        }
    }
}
