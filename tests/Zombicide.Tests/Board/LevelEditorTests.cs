/*
 * Calls the level editor's game-logic loader twice from an empty LevelEditor scene and checks that
 * the editor scene stays loaded beside exactly one BoardGame scene, which holds the only
 * controller.
 */
using System.Linq;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.LevelEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.Board
{
    [Collection("Engine")]
    public class LevelEditorTests
    {
        [Fact]
        public void LevelEditorLoadsTheGameLogicSceneAdditivelyOnce()
        {
            TestPlayer.Boot();
            // The empty scene stands in for the editor scene that the additive load must keep.
            SceneManager.SetActiveScene(SceneManager.CreateScene("LevelEditor"));
            var loader = new LevelEditorGameLogicLoader();
            BoardGame.Errors.Clear();
            // Load isn't used here, so the log is hooked directly, and unhooked before the
            // asserts.
            Application.logMessageReceived += BoardGame.Collect;

            loader.LoadGameLogic();
            Runtime.RunUntil(() => BoardGameController.Instance != null, 60);
            loader.LoadGameLogic();
            // Gives a second, unwanted load time to show up before the scenes are counted.
            Runtime.RunUntil(() => false, 30);

            Application.logMessageReceived -= BoardGame.Collect;
            BoardGame.AssertNoErrors();
            Assert.True(SceneManager.GetSceneByName("LevelEditor").isLoaded);
            Assert.Single(Enumerable.Range(0, SceneManager.sceneCount).Select(SceneManager.GetSceneAt), x => x.name == "BoardGame");
            Assert.Equal("BoardGame", BoardGameController.Instance.gameObject.scene.name);
            Assert.Single(Object.FindObjectsOfType<BoardGameController>());
        }
    }
}
