using System.Linq;
using Selrolor.Zombicide;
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
        [Fact]
        public void AttackRollsTheWeaponsDiceAndHitsKillTheWalker()
        {
            var turn = BoardGame.Play().BoardPlayerTurn;
            var survivor = turn.CurrentCharacter;
            var walker = BoardGameController.Instance.BoardInfoHolder.AllMapZombies.Single();

            turn.EnterCombatMode((IBoardWeapon)survivor.Hands.LeftHandWeapon);
            var attack = OnBoardUIManager.Instance.ShownActions.First(x => x.ActionType == ActionType.Combat);
            attack.OnClicked();
            var roller = Resources.FindObjectsOfTypeAll<DiceRollerUI>().First();
            Runtime.RunUntil(() => roller.IsDisplayed, 300);
            InputManager.Swipe(SwipeDirection.Right);
            Runtime.RunUntil(() => roller.LastResults != null && !roller.IsRolling, 300);
            if (roller.RerollButtonsDisplayed) roller.ConfirmClicked();
            Runtime.RunUntil(() => !turn.IsWorking, 600);

            BoardGame.AssertNoErrors();
            Assert.Equal(roller.DicesToRoll, roller.LastResults.Length);
            Assert.Equal(roller.LastResults.Any(x => x), walker == null);
        }
    }
}
