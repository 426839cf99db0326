using System.Linq;
using GameAssets.Scripts.Backend.Characters;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class BoardActionsTests
    {
        /// <summary>Doug takes Amy's fire axe (unlocked with her) in the camp, opens the building's door with it, then makes noise</summary>
        [Fact]
        public void DoorOpensThroughItsActionButtonAndNoiseDrawsToTheSurvivorsZone()
        {
            var turn = BoardGame.Play(inCamp: data =>
            {
                BackendCharacterHelper.UnlockCharacter(ConstantsCharacters.Character.amy, AmplitudeContentUnlockReason.Bought, false);
                var axe = data.Characters["ch_amy"].Hands.LeftHandWeapon;
                ((IBackendCharacterHands)data.Characters["ch_doug"].Hands).LeftHand.SetItem(axe).Done();
            }).BoardPlayerTurn;
            var open = OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.OpenDoor);
            var door = (BoardDoorToken)open.AssignedElement;

            open.OnClicked();
            var roller = BoardGame.RollDice();
            Runtime.RunUntil(() => !turn.IsWorking, 600);

            var start = turn.CurrentCharacter.GetZone();
            Assert.Contains(true, roller.LastResults);
            Assert.False(door.IsClosed());
            Assert.Contains(door.GetBuildingZones()[0], start.GetNeighborZones(BoardZone.ConnectionType.WALK));

            Runtime.RunUntil(() => OnBoardUIManager.Instance.ShownActions.Any(x => x.ActionType == ActionType.Noise), 300);
            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Noise).OnClicked();
            Runtime.RunUntil(() => !turn.IsWorking, 300);

            BoardGame.AssertNoErrors();
            Assert.Same(start, BoardGameController.Instance.BoardNoiseManager.NoisestZone);
        }
    }
}
