/*
 * Drives a scavenge mission through the on-board action buttons: a collect, breaking a barricade
 * with a dice roll, a move into the building, a second collect and a survivor rescue. It then
 * checks the mission result and the rescue popup. Each step goes through BoardGame.Act, which
 * waits until the turn is idle and the wanted action is shown, so every click lands in the game's
 * own order.
 */
using System.Linq;
using GameAssets.Scripts.Backend.Characters;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    /// <summary>
    /// Tests in the Engine collection share one running engine and the static error list in
    /// BoardGame, so xUnit runs them one after another rather than in parallel.
    /// </summary>
    [Collection("Engine")]
    public class BoardActionsTests
    {
        // Doug takes Amy's fire axe (unlocked with her) to break the barricade
        [Fact]
        public void CluesFoodAndTheSurvivorBehindABarricadeBrokenThroughItsActionButtonAreCollectedAndRescued()
        {
            var game = BoardGame.Play(missionId: "ms_scavenge_1_1", inCamp: data =>
            {
                // The unlock comes before her record's hands are read on the next line.
                BackendCharacterHelper.UnlockCharacter(ConstantsCharacters.Character.amy, AmplitudeContentUnlockReason.Bought, false);
                var axe = data.Characters["ch_amy"].Hands.LeftHandWeapon;
                ((IBackendCharacterHands)data.Characters["ch_doug"].Hands).LeftHand.SetItem(axe).Done();
            });
            var turn = game.BoardPlayerTurn;
            var barricade = game.BoardInfoHolder.AllMapBarricades.Single();

            BoardGame.Act(turn, ActionType.Collect).OnClicked();
            var open = BoardGame.Act(turn, ActionType.OpenDoor);
            // The open-door action is assigned to the barricade itself, so breaking a barricade
            // goes through the same button as opening a door.
            Assert.Same(barricade, open.AssignedElement);
            open.OnClicked();
            // Breaking the barricade needs a roll; RollDice swipes the roller and confirms the
            // result if a reroll is offered.
            BoardGame.RollDice();
            Runtime.RunUntil(() => !turn.IsWorking, 600);
            Assert.False(barricade.IsAlife());
            // Picks the move whose target is a building zone, which is only reachable now that the
            // barricade is gone.
            var building = OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Move && ((BoardZone)x.AssignedElement).zoneType == BoardZone.zone.building);
            building.OnClicked();
            // After this move the game leaves the player turn; the second wait, with a longer
            // bound, covers the zombie phase handing the turn back.
            Runtime.RunUntil(() => game.GameTurn != GameTurn.PlayerTurn, 600);
            Runtime.RunUntil(() => game.GameTurn == GameTurn.PlayerTurn, 3000);
            BoardGame.Act(turn, ActionType.Collect).OnClicked();
            // the food taken, the survivor hiding with it is to be rescued
            var rescue = BoardGame.Act(turn, ActionType.RescueSurvivor);
            // Kept to check that the rescue costs exactly one action.
            int left = turn.CurrentCharacter.ActionPoints.LeftActions;
            rescue.OnClicked();
            // The rescue completes the mission, so the game goes on to GameOver.
            Runtime.RunUntil(() => game.GameTurn == GameTurn.GameOver, 600);

            BoardGame.AssertNoErrors();
            Assert.Equal(MissionStatus.Succseed, game.ProgressManager.MissionStatus);
            // Both collect actions together bring the in-game food count to 5.
            Assert.Equal(5, game.ProgressManager.FoodCollectedIngame);
            Assert.False(turn.CurrentCharacter.GetZone().HaveSurvivor());
            Assert.Equal(left - 1, turn.CurrentCharacter.ActionPoints.LeftActions);
            var rescued = Object.FindObjectOfType<UISurvivorRescuedPopup>();
            Assert.Equal("Survivor rescued", rescued.GetComponentInChildren<UnityEngine.UI.Text>().text);
            CampUI.CampScreensTests.Click(rescued, "CloseButton");
            Runtime.RunUntil(() => !rescued.gameObject.activeInHierarchy, 100);
            Assert.False(rescued.gameObject.activeInHierarchy);
        }
    }
}
