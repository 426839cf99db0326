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
    public class GoalTests
    {
        /// <summary>Doug collects the objective, then moves to the exit: the last goal ends the game won and the end flow begins the mission pass</summary>
        [Fact]
        public void ReachingTheExitEndsTheGameWonAndTheEndFlowBeginsTheMissionPass()
        {
            var game = BoardGame.Play();
            var survivor = game.BoardPlayerTurn.CurrentCharacter;
            var exit = Object.FindObjectOfType<ExitSetter>().GetAssignedToken().GetZone();

            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Collect).OnClicked();
            Runtime.RunUntil(() => !game.BoardPlayerTurn.IsWorking && OnBoardUIManager.Instance.ShownActions.Any(x => x.AssignedElement == exit), 600);
            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Move && x.AssignedElement == exit).OnClicked();
            Runtime.RunUntil(() => Object.FindObjectOfType<UIResultScreen>() != null, 600);

            Assert.Same(exit, survivor.GetZone());
            Assert.Equal(GameTurn.GameOver, game.GameTurn);
            Assert.Equal(MissionStatus.Succseed, game.ProgressManager.MissionStatus);
            bool ended = false;
            Object.FindObjectOfType<BoardGameEndFlowHandler>().EndBoardGame().Then(() => ended = true);
            Runtime.RunUntil(() => ended, 300);

            BoardGame.AssertNoErrors();
            Assert.True(ended);
            Assert.True(game.Mission.IsMissionPassTransactionActive);
        }
    }
}
