/*
 * Plays a board turn in which Doug, given a second pistol in camp, attacks the only zombie on the
 * map. It checks the dice count, one reroll of a miss and whether the zombie is gone.
 */
using System.Linq;
using GameAssets.Scripts.Backend.Characters;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class AttackTests
    {
        // Level 2 gives Doug a second hand, for a second pistol as a search brings one back; his reroll is once a turn
        [Fact]
        public void DualPistolsRollTwiceTheDiceAndAMissIsRerolledOnce()
        {
            var turn = BoardGame.Play(inCamp: data =>
            {
                Economy.Backend.Await(data.Inventory.DirectModification.AddToInventory("wl_pistol_1", 1));
                Economy.Backend.Await(((ICharacterLevelUpdatable)data.Characters["ch_doug"].Level).Update());
                // The first weapon other than the one already in Doug's left hand goes to his
                // right hand.
                var pistol = data.Weapons.Values.First(x => x.Id != data.Characters["ch_doug"].Hands.LeftHandWeapon.Id);
                ((IBackendCharacterHands)data.Characters["ch_doug"].Hands).RightHand.SetItem(pistol).Done();
            }).BoardPlayerTurn;
            var doug = turn.CurrentCharacter;
            // Single() makes the test throw unless the map holds exactly one zombie.
            var walker = BoardGameController.Instance.BoardInfoHolder.AllMapZombies.Single();

            turn.EnterCombatMode((IBoardWeapon)doug.Hands.LeftHandWeapon);
            OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Combat).OnClicked();
            var roller = Resources.FindObjectsOfTypeAll<DiceRollerUI>().First();
            Runtime.RunUntil(() => roller.IsDisplayed, 300);
            Assert.Equal(2, roller.DicesToRoll);
            InputManager.Swipe(SwipeDirection.Right);
            Runtime.RunUntil(() => roller.LastResults != null && !roller.IsRolling, 300);
            // At least one miss is required so that the reroll offer can be checked.
            Assert.Contains(false, roller.LastResults);
            Assert.True(roller.RerollButtonsDisplayed);

            roller.RerollClicked();
            InputManager.Swipe(SwipeDirection.Right);
            Runtime.RunUntil(() => !roller.IsRolling, 300);
            // If the reroll buttons are still showing after the reroll, the result is confirmed by
            // hand.
            if (roller.RerollButtonsDisplayed) roller.ConfirmClicked();
            Runtime.RunUntil(() => !turn.IsWorking, 600);

            BoardGame.AssertNoErrors();
            Assert.Equal(2, roller.LastResults.Length);
            Assert.False(doug.Skills.HasSkill(ConstantsSkills.Skill.plus_reroll));
            // The zombie reference compares equal to null exactly when at least one die hit.
            Assert.Equal(roller.LastResults.Any(x => x), walker == null);
        }
    }
}
