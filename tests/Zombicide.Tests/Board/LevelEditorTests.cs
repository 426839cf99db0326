using Player;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.LevelEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;
using Zenject;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class LevelEditorTests
    {
        /// <summary>From an editor scene, the game logic loads the board scene beside it (once), which sets the mission's board up</summary>
        [Fact]
        public void LevelEditorLoadsTheBoardSceneAdditively()
        {
            var player = TestPlayer.Create();
            player.Start();
            Assert.Equal(0, player.Run(3000));
            ZenjectLocator.Container.Bind<string>().FromInstance("ms_story_1_1_1").WhenInjectedInto<BoardGameSetuper>();
            SceneManager.SetActiveScene(SceneManager.CreateScene("LevelEditor"));
            var editor = new GameObject("LevelEditor");
            var loader = new LevelEditorGameLogicLoader();
            BoardGame.Errors.Clear();
            Application.logMessageReceived += BoardGame.Collect;

            loader.LoadGameLogic();
            Runtime.RunUntil(() => BoardGameController.Instance != null && BoardGameController.Instance.GameTurn == GameTurn.PlayerTurn, 600);
            loader.LoadGameLogic();
            Runtime.RunUntil(() => false, 30);

            Application.logMessageReceived -= BoardGame.Collect;
            BoardGame.AssertNoErrors();
            Assert.True(editor != null);
            Assert.True(SceneManager.GetSceneByName("BoardGame").isLoaded);
            Assert.Single(Object.FindObjectsOfType<BoardGameSetuper>());
            Assert.True(Object.FindObjectOfType<BoardGameSetuper>().IsSetUp);
        }
    }
}
