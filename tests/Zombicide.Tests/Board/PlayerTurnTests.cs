/*
 * Checks that the first shown move action targets a walkable neighbour of the survivor's zone, and
 * that taking it moves the survivor from the start zone's characters into the target's and costs
 * one action.
 */
using System.Linq;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class PlayerTurnTests
    {
        [Fact]
        public void SelectedSurvivorListsItsActionsAndMovesToANeighbourZone()
        {
            BoardGame.Play();
            var survivor = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;
            var start = survivor.GetZone();

            var actions = OnBoardUIManager.Instance.ShownActions;
            var move = actions.First(x => x.ActionType == ActionType.Move);
            // The closed door beside the start zone is offered as an open-door action as well.
            Assert.Contains(actions, x => x.ActionType == ActionType.OpenDoor);
            var target = (BoardZone)move.AssignedElement;
            Assert.Contains(target, start.GetNeighborZones(BoardZone.ConnectionType.WALK));
            // Actions left before the move, to check the one-action cost.
            int left = survivor.ActionPoints.LeftActions;

            move.OnClicked();
            Runtime.RunUntil(() => !BoardGameController.Instance.BoardPlayerTurn.IsWorking, 300);

            BoardGame.AssertNoErrors();
            Assert.Same(target, survivor.GetZone());
            Assert.Contains(survivor, target.GetZoneCharacters());
            Assert.DoesNotContain(survivor, start.GetZoneCharacters());
            Assert.Equal(left - 1, survivor.ActionPoints.LeftActions);
        }
    }
}
