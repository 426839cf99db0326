/*
 * Lowers the yellow threshold through the remote parameters, kills the lone zombie with repeated
 * attacks, and checks that the gained experience raises the danger level from blue to yellow once
 * the rise has finished playing.
 */
using System.Collections.Generic;
using Selrolor.Zombicide;
using Selrolor.Zombicide.Ingame;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class DangerLevelTests
    {
        // lvl_yellow 1: the walker's kill (1 experience point) makes the danger yellow
        [Fact]
        public void ExperienceFromAKillRaisesTheDangerLevel()
        {
            // The override must be on while the mission loads; finally turns it off so later tests
            // get the normal settings even if Play throws.
            Parameters.UpdatedParameters(new Dictionary<string, object> { { "override_mission_settings", true }, { "mission_settings", new Dictionary<string, object> { { "lvl_yellow", 1 } } } });
            try
            {
                BoardGame.Play();
            }
            finally
            {
                Parameters.UpdatedParameters("override_mission_settings", false);
            }
            var game = BoardGameController.Instance;
            var turn = game.BoardPlayerTurn;
            // The threshold alone doesn't raise the level before any experience is gained.
            Assert.Equal(DangerLevel.Blue, game.BoardDangerLevel.DangerLevel);

            // Attacks until no zombie is left or the survivor has no actions left; a miss only
            // costs an action.
            while (game.BoardInfoHolder.AllMapZombies.Count > 0 && turn.CurrentCharacter.ActionPoints.LeftActions > 0)
            {
                BoardGame.Attack(turn);
            }
            // the rise's interstitial plays to its end, then the turn's action ends
            Assert.True(Runtime.RunUntil(() => !game.BoardDangerLevel.IsWorking && !turn.IsWorking, 600));

            BoardGame.AssertNoErrors();
            Assert.Empty(game.BoardInfoHolder.AllMapZombies);
            // With lvl_yellow at 1, the single experience point is exactly enough for yellow.
            Assert.Equal(1, game.BoardDangerLevel.ExperiencePoints);
            Assert.Equal(DangerLevel.Yellow, game.BoardDangerLevel.DangerLevel);
        }
    }
}
