using System.Linq;
using Player;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Zombicide.Tests.Loading
{
    [Collection("Engine")]
    public class LoadingChainTests
    {
        [Fact]
        public void StartRunsTheChainInOrderAndLoadsTheChosenScene()
        {
            var player = TestPlayer.Create();
            player.Start();

            Assert.Equal(0, player.Run(3000));
            Assert.Equal("OutGameScene", player.LoadedScene);
            Assert.Equal("OutGameScene", SceneManager.GetActiveScene().name);
            var order = new[] { "PART_03_CLEARMEMORY", "PART_06_LOGIN", "PART_07_RESOURCES", "ResourcesSpreadsheetDataLoaderHandler", "PART_12_BACKEND", "StartSceneLoadingLoaderHandler", "[scene] OutGameScene loaded", "StartSceneResetLoaderHandler", "[scene] OutGameScene ready" }
                .Select(step => player.Finished.FindIndex(line => line.Contains(step))).ToList();
            Assert.DoesNotContain(-1, order);
            Assert.Equal(order.OrderBy(index => index), order);
            Assert.True(GamePlayer.ProjectLoader.IsDone);
            Assert.True(Singleton<BackendManager>.Instance.IsInitialized);
        }

        [Fact]
        public void FirstStartLoadsTheFirstStoryMissionOnTheBoard()
        {
            var player = TestPlayer.Create(firstStart: true);
            player.Start();

            Assert.Equal(0, player.Run(3000));
            Assert.Equal("BoardGameScene", player.LoadedScene);
            var first = Singleton<BackendManager>.Instance.Data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).First().Missions.First();
            var setuper = Object.FindObjectOfType<BoardGameSetuper>();
            Assert.Equal(((IId)first).Id, setuper.MissionId);
            Assert.True(setuper.IsSetUp);
        }

        [Fact]
        public void FailingHandlerRequestsRestartAndReloadRunsTheChainAgain()
        {
            var player = TestPlayer.Create();
            player.Prepare();
            var prefab = Resources.Load<GameObject>("ProjectContext");
            TestPlayer.Set(prefab.GetComponentInChildren<AssetPackPreloaderLoaderHandler>(true), "assetPacksPaths", new[] { "Packs/missing" });
            player.Launch();

            Assert.Equal(2, player.Run(3000));
            var restarter = GamePlayer.ProjectRestarter;
            Assert.Contains("Packs/missing", restarter.LastExecption.Message);
            Assert.False(GamePlayer.ProjectLoader.IsDone);

            TestPlayer.Set(GamePlayer.ProjectLoader.GetComponentInChildren<AssetPackPreloaderLoaderHandler>(true), "assetPacksPaths", new string[0]);
            GamePlayer.ProjectLoader.Reload();

            Assert.False(restarter.IsRestartRrquested);
            Assert.Equal(0, player.Run(3000));
            Assert.Equal("OutGameScene", player.LoadedScene);
        }
    }
}
