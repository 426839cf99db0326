/*
 * Exercises the board's sub-actions: the medic heal, cancelling a door roll by swiping the dice
 * roller down, the weapon the roller uses, and reloading a shot weapon. Several tests change the
 * player's camp data through BoardGame.Play's inCamp callback before the board loads, such as
 * raising a level or moving a weapon between hands. Each test clicks an action, steps the engine
 * until the turn or the roller is done, and calls BoardGame.AssertNoErrors before its own
 * assertions.
 */
using System.Linq;
using GameAssets.Scripts.Backend.Characters;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class SubActionsTests
    {
        // Doug is a medic; leaving combat mode reselects him, which offers the medic action
        [Fact]
        public void MedicActionHealsTheWoundedInTheZone()
        {
            var turn = BoardGame.Play().BoardPlayerTurn;
            var doug = turn.CurrentCharacter;
            // A single wound, so a successful heal must bring BoardHealth back exactly to
            // InitialHealth.
            doug.GotHit(1);
            turn.ExitCombatMode();
            Assert.True(doug.Health.IsInjured);

            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Medic).OnClicked();
            Runtime.RunUntil(() => !turn.IsWorking, 600);

            BoardGame.AssertNoErrors();
            Assert.False(doug.Health.IsInjured);
            Assert.Equal(doug.Health.InitialHealth, doug.Health.BoardHealth);
            Assert.Equal(2, doug.ActionPoints.LeftActions);

            // a heal larger than the wound heals the wound only
            doug.GotHit(1);
            doug.GotHealth(2);
            Assert.Equal(doug.Health.InitialHealth, doug.Health.BoardHealth);
        }

        [Fact]
        public void SwipingTheDiceRollerDownCancelsTheAction()
        {
            var turn = BoardGame.Play().BoardPlayerTurn;
            // Recorded before the click, so the test can show that the cancelled action cost no
            // action point.
            int left = turn.CurrentCharacter.ActionPoints.LeftActions;
            var open = OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.OpenDoor);
            // The OpenDoor action's assigned element is cast to the door token, so the test can
            // later check that the door stayed closed.
            var door = (BoardDoorToken)open.AssignedElement;

            open.OnClicked();
            // Resources.FindObjectsOfTypeAll also returns inactive objects, so the roller is found
            // even while it is hidden.
            var roller = Resources.FindObjectsOfTypeAll<DiceRollerUI>().First();
            Runtime.RunUntil(() => roller.IsDisplayed, 300);
            InputManager.Swipe(SwipeDirection.Down);
            Runtime.RunUntil(() => !turn.IsWorking, 600);

            BoardGame.AssertNoErrors();
            Assert.False(roller.IsDisplayed);
            Assert.True(door.IsClosed());
            Assert.Equal(left, turn.CurrentCharacter.ActionPoints.LeftActions);
            // OpenDoor is still offered, so the door can be tried again after the cancel.
            Assert.Contains(OnBoardUIManager.Instance.ShownActions, x => x.ActionType == ActionType.OpenDoor);
        }
    

        // Level 2 gives Doug a right hand; his only weapon moved there rolls to open the door, a second try is swiped away
        [Fact]
        public void TheOnlyWeaponInTheRightHandRollsToOpenTheDoor()
        {
            var turn = BoardGame.Play(inCamp: data =>
            {
                var dougHands = (IBackendCharacterHands)data.Characters["ch_doug"].Hands;
                // The level update is awaited before the right hand is used, since the right hand
                // only comes with that level.
                Economy.Backend.Await(((ICharacterLevelUpdatable)data.Characters["ch_doug"].Level).Update());
                // Moving the left weapon into the right hand empties the left hand, as the
                // assertion below checks.
                dougHands.RightHand.SetItem(dougHands.LeftHandWeapon).Done();
            }).BoardPlayerTurn;
            var hands = turn.CurrentCharacter.Hands;
            Assert.Null(hands.LeftHandWeapon);

            BoardGame.Act(turn, ActionType.OpenDoor).OnClicked();
            var roller = BoardGame.RollDice();
            // With the left hand empty, the roller must take the right-hand weapon.
            Assert.Same(hands.RightHandWeapon, roller.Weapon);
            Runtime.RunUntil(() => !turn.IsWorking, 600);
            // This swipe comes after the turn is idle, so it dismisses the roller shown for the
            // second try.
            InputManager.Swipe(SwipeDirection.Down);

            BoardGame.AssertNoErrors();
            Assert.False(roller.IsDisplayed);
        }

        // Level 2 gives Doug a right hand, for Amy's fire axe and its odds to open
        [Fact]
        public void TheWeaponCardPicksTheWeaponOfTheDiceRoll()
        {
            var turn = BoardGame.Play(inCamp: data =>
            {
                // Amy is unlocked first, so that her character data holds the weapon moved into
                // Doug's right hand.
                BackendCharacterHelper.UnlockCharacter(ConstantsCharacters.Character.amy, AmplitudeContentUnlockReason.Bought, false);
                Economy.Backend.Await(((ICharacterLevelUpdatable)data.Characters["ch_doug"].Level).Update());
                ((IBackendCharacterHands)data.Characters["ch_doug"].Hands).RightHand.SetItem(data.Characters["ch_amy"].Hands.LeftHandWeapon).Done();
            }).BoardPlayerTurn;
            var hands = turn.CurrentCharacter.Hands;

            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.OpenDoor).OnClicked();
            var roller = Resources.FindObjectsOfTypeAll<DiceRollerUI>().First();
            Runtime.RunUntil(() => roller.IsDisplayed, 300);
            Assert.NotNull(hands.RightHandWeapon);
            // Even with both hands filled, the roller starts with the left-hand weapon.
            Assert.Same(hands.LeftHandWeapon, roller.Weapon);
            // Clicking the right-hand weapon card in the character UI switches the roller to that
            // weapon.
            UIManager.Instance.CharacterUI.CharacterHands.RightHandWeaponCard.CardClicked();
            Assert.Same(hands.RightHandWeapon, roller.Weapon);
            // The float accuracy is compared to three decimal places, so rounding in the computed
            // value does not fail the test.
            Assert.Equal(0.8f, roller.Accuracy, 3);
            InputManager.Swipe(SwipeDirection.Down);
            Runtime.RunUntil(() => !turn.IsWorking, 600);

            BoardGame.AssertNoErrors();
            Assert.False(roller.IsDisplayed);
        }

        // The pistol's next level reloads; the walker's 9 health keeps it standing for the second attack
        [Fact]
        public void AShotReloadingWeaponIsReloadedForAnActionAtTheNextAttack()
        {
            var turn = BoardGame.Play(inCamp: data =>
            {
                var pistol = ((ICharacterWeapon)data.Characters["ch_doug"].Hands.LeftHandWeapon).Weapon;
                // The pistol's level update is awaited in camp, before the board loads, so the
                // board weapon has the reloading level.
                Economy.Backend.Await(((IWeaponLevelUpdatable)pistol.Level).Update());
                // The includeInactive flag finds the setter even when it is inactive; its health
                // of 9 sets the walker's health for the attacks.
                BoardGame.Level(data).GetComponentInChildren<ZombieAtStartSetter>(true).health = 9;
            }).BoardPlayerTurn;
            var weapon = (IBoardWeapon)turn.CurrentCharacter.Hands.LeftHandWeapon;
            int left = turn.CurrentCharacter.ActionPoints.LeftActions;

            BoardGame.Attack(turn);
            // Straight after the attack the weapon is spent, not ready to shoot.
            Assert.False(weapon.Reloading.IsReadyToShoot);
            var roller = Resources.FindObjectsOfTypeAll<DiceRollerUI>().First();
            Assert.True(Runtime.RunUntil(() => roller.IsDisplayed, 300));
            // Swiping right while the roller is shown reloads the weapon. Two actions are spent in
            // all, one for the attack and one for the reload.
            InputManager.Swipe(SwipeDirection.Right);
            Assert.True(weapon.Reloading.IsReadyToShoot);
            Assert.Equal(left - 2, turn.CurrentCharacter.ActionPoints.LeftActions);
            Runtime.RunUntil(() => !roller.IsRolling, 300);
            // The roll decides whether reroll buttons appear; when they do, confirming them lets
            // the roller close.
            if (roller.RerollButtonsDisplayed) roller.ConfirmClicked();
            Runtime.RunUntil(() => !roller.IsDisplayed, 600);

            BoardGame.AssertNoErrors();
            Assert.False(roller.IsDisplayed);
        }
    }
}
