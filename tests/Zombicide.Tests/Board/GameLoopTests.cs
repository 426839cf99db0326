/*
 * Plays the first mission in a fresh data folder, ends one turn, and checks that zombies spawned
 * and an autosave exists. A second player booted on the same folder must land in the board scene,
 * resume that mission from the save and show the same zombie count.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Tools;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class GameLoopTests
    {
        [Fact]
        public void EndedTurnRunsTheZombiesAndTheSpawnAndSavesTheSessionThatARestartResumes()
        {
            // A new folder keeps this save apart from other tests' data and lets the second boot
            // read it.
            var folder = TestPlayer.NewDataFolder();
            var game = BoardGame.Play(folder);
            int turn = game.ProgressManager.TurnCount;
            int zombies = game.BoardInfoHolder.AllMapZombies.Count;

            BoardGame.EndTurn();
            // Waits for the turn count to grow, not only for PlayerTurn, since the game is already
            // in PlayerTurn before the turn ends.
            Runtime.RunUntil(() => game.GameTurn == GameTurn.PlayerTurn && game.ProgressManager.TurnCount > turn, 3000);

            BoardGame.AssertNoErrors();
            Assert.Equal(GameTurn.PlayerTurn, game.GameTurn);
            Assert.True(game.BoardInfoHolder.AllMapZombies.Count > zombies);
            Assert.True(Singleton<BackendManager>.Instance.Data.AutoSave.IsExist);
            // The count at save time, compared after the resume.
            int saved = game.BoardInfoHolder.AllMapZombies.Count;

            // A new player on the same folder stands for restarting the game.
            var player = TestPlayer.Create(folder);
            TestPlayer.Boot(player);
            Runtime.RunUntil(() => BoardGameController.Instance != null && BoardGameController.Instance.GameTurn == GameTurn.PlayerTurn, 600);

            Assert.Equal("BoardGameScene", player.LoadedScene);
            var resumed = UnityEngine.Object.FindObjectOfType<BoardGameSetuper>();
            Assert.True(resumed.IsResumed);
            Assert.Equal("ms_story_1_1_1", resumed.MissionId);
            Assert.Equal(saved, BoardGameController.Instance.BoardInfoHolder.AllMapZombies.Count);
        }
    }
}
