using System.Linq;
using Selrolor.Zombicide.Ingame;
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
            var walker = BoardGameController.Instance.BoardInfoHolder.AllMapZombies.Single();

            var roller = BoardGame.Attack(turn);

            BoardGame.AssertNoErrors();
            Assert.Equal(roller.DicesToRoll, roller.LastResults.Length);
            Assert.Equal(roller.LastResults.Any(x => x), walker == null);
        }
    }
}
