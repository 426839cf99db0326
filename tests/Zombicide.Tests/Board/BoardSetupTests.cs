/*
 * Loads the first story mission without waiting for action buttons, lets the engine run a fixed
 * stretch, and checks the board was built with one survivor and one zombie, each placed in a zone,
 * and that the player turn started with that survivor.
 */
using System.Linq;
using Selrolor.Zombicide.Ingame;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class BoardSetupTests
    {
        [Fact]
        public void FirstMissionBuildsTheBoardAndStartsThePlayerTurn()
        {
            var setuper = BoardGame.Load();
            // A condition that never holds runs the engine for the full bound, so errors logged
            // late in setup are still caught.
            Runtime.RunUntil(() => false, 120);

            BoardGame.AssertNoErrors();
            Assert.True(setuper.IsSetUp);
            var game = BoardGameController.Instance;
            var board = game.BoardInfoHolder;
            Assert.Equal("ms_story_1_1_1", setuper.MissionId);
            Assert.Equal("BoardGameScene", setuper.gameObject.scene.name);
            // The setuper sits in BoardGameScene while the controller lives in a separate scene
            // named BoardGame.
            Assert.Equal("BoardGame", game.gameObject.scene.name);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<BoardGameController>());
            Assert.True(board.AllMapZones.Count >= 5);
            Assert.Equal(new[] { "ch_doug" }, board.AllMapCharacters.Select(x => x.Id));
            Assert.Single(board.AllMapZombies);
            // The map's character and zombie must also each be registered in some zone.
            Assert.Contains(board.AllMapCharacters[0], board.AllMapZones.SelectMany(x => x.GetZoneCharacters()));
            Assert.Contains(board.AllMapZombies[0], board.AllMapZones.SelectMany(x => x.GetZoneZombies()));
            Assert.Equal(GameTurn.PlayerTurn, game.GameTurn);
            Assert.Same(board.AllMapCharacters[0], game.BoardPlayerTurn.CurrentCharacter);
        }
    }
}
