using System.Linq;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class MissionEndTests
    {
        /// <summary>Turns are ended until the zombies have killed the lone survivor; the result screen's end flow then fails the mission pass</summary>
        [Fact]
        public void AllSurvivorsDeadEndsTheGameAndTheEndFlowFailsTheMissionPass()
        {
            BoardGame.Load();
            var game = BoardGameController.Instance;
            for (int turn = 0; turn < 10 && game.GameTurn != GameTurn.GameOver; turn++)
            {
                Runtime.RunUntil(() => game.GameTurn == GameTurn.PlayerTurn && OnBoardUIManager.Instance.ShownActions.Count > 0 || game.GameTurn == GameTurn.GameOver, 3000);
                if (game.GameTurn == GameTurn.PlayerTurn) game.BoardPlayerTurn.EndTurn();
            }
            Runtime.RunUntil(() => Object.FindObjectOfType<UIResultScreen>() != null, 600);

            Assert.NotNull(Object.FindObjectOfType<UIResultScreen>());
            Assert.True(game.BoardInfoHolder.AllMapCharacters.Single().Health.IsDead);
            Assert.Equal(MissionStatus.Failed, game.ProgressManager.MissionStatus);
            bool ended = false;
            Object.FindObjectOfType<BoardGameEndFlowHandler>().EndBoardGame().Then(() => ended = true);
            Runtime.RunUntil(() => ended, 300);

            BoardGame.AssertNoErrors();
            Assert.True(ended);
            Assert.False(game.Mission.IsMissionPassed);
            Assert.False(game.Mission.IsMissionPassTransactionActive);
        }
    }
}
