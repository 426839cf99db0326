/*
 * Drives the full loading chain through GamePlayer and checks its outcomes. It covers the order of
 * steps on a normal start, and the first-start path onto the board, including a restart mid-load
 * and a restart from the board's error screen. It also covers recovery from a corrupt data file.
 * Run returns 0 when the chain ends in a scene and 2 when it ends on the error screen, as the
 * asserts show.
 */
using System.IO;
using System.Linq;
using Player;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.Loading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;
using Zombicide.Tests.CampUI;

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
            // Finds each step's first line in the Finished log; -1 means it never finished, and
            // the list equalling its sorted copy proves the steps finished in this order.
            var order = new[] { "PART_03_CLEARMEMORY", "PART_06_LOGIN", "PART_07_RESOURCES", "ResourcesSpreadsheetDataLoaderHandler", "PART_12_BACKEND", "StartSceneLoadingLoaderHandler", "[scene] OutGameScene loaded", "StartSceneResetLoaderHandler", "[scene] OutGameScene ready" }
                .Select(step => player.Finished.FindIndex(line => line.Contains(step))).ToList();
            Assert.DoesNotContain(-1, order);
            Assert.Equal(order.OrderBy(index => index), order);
            Assert.True(GamePlayer.ProjectLoader.IsDone);
            Assert.True(Singleton<BackendManager>.Instance.IsInitialized);
        }

        [Fact]
        public void FirstStartLoadsTheFirstStoryMissionOnTheBoardAlsoAfterARestart()
        {
            // firstStart leaves the tutorial enabled, which sends the player to the first story
            // mission on the board.
            var player = TestPlayer.Create(firstStart: true);
            player.Start();
            // the debug console's restart while the board loads, before its mission is saved
            Runtime.RunUntil(() => GamePlayer.ProjectLoader.IsDone, 300);
            SROptions.Current.RestartGame();

            Assert.Equal(0, player.Run(3000));
            Assert.Equal("BoardGameScene", player.LoadedScene);
            var first = Singleton<BackendManager>.Instance.Data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).First().Missions.First();
            var setuper = Object.FindObjectOfType<BoardGameSetuper>();
            // The board was set up with the first mission of the first story chapter, also after
            // the restart.
            Assert.Equal(((IId)first).Id, setuper.MissionId);
            Assert.True(setuper.IsSetUp);

            // the board's loading screen hides once the board is ready; an error on the board shows its error screen, whose
            // button runs the chain again with the loading screen shown
            var loading = Object.FindObjectOfType<UILoaderProgressController>().gameObject;
            Assert.Equal("BoardGameScene", loading.scene.name);
            Assert.True(Runtime.RunUntil(() => !loading.activeSelf, 300));
            // Requesting a restart with an exception brings up the error panel checked next.
            ProjectRestarter.RequestRestart(new System.InvalidOperationException("a failed write"));
            var panel = Object.FindObjectOfType<UIProjectRestarterErrorTypeSwitch>().transform.Find("Error").gameObject;
            Assert.True(panel.activeInHierarchy);
            CampScreensTests.Click(panel.transform, "RestartButton");
            Assert.True(loading.activeSelf);
            // The old setuper must be destroyed, which Unity's == null reports, and a new one set
            // up by the rerun chain.
            Assert.True(Runtime.RunUntil(() => setuper == null && GamePlayer.ProjectLoader.IsDone && Object.FindObjectOfType<BoardGameSetuper>()?.IsSetUp == true, 3000));
        }

        [Fact]
        public void BrokenDataFileShowsTheErrorScreenWhoseButtonRunsTheChainAgain()
        {
            var resources = Path.Combine(TestPlayer.NewDataFolder(), "Resources");
            // Works on a copy of the resources so the corruption never touches the repository's
            // files.
            CopyDirectory(Path.Combine(TestPlayer.Repository, "src", "Resources"), resources);
            var weapons = Path.Combine(resources, "NoPlaylive", "DB", "Entities", "weapons.json");
            var shipped = File.ReadAllText(weapons);
            // Truncated JSON, so loading the weapons fails and the chain stops on the error
            // screen.
            File.WriteAllText(weapons, "[ { \"resource_type\": \"Weapon\", ");
            var player = TestPlayer.Create(resourcesRoot: resources);
            player.Start();

            Assert.Equal(2, player.Run(3000));
            var screen = Object.FindObjectOfType<UIProjectRestarterErrorTypeSwitch>();
            var panel = screen.transform.Find("Error").gameObject;
            Assert.True(panel.activeInHierarchy);
            Assert.Equal(UIProjectRestarterErrorType.ProjectRestarterError, screen.Value);
            Assert.False(GamePlayer.ProjectLoader.IsDone);
            Assert.False(Singleton<BackendManager>.Instance.IsInitialized);

            // Restoring the file before the click lets the rerun succeed.
            File.WriteAllText(weapons, shipped);
            CampScreensTests.Click(panel.transform, "RestartButton");

            // Clicking the button clears the pending restart request and hides the panel before
            // the chain runs again.
            Assert.False(GamePlayer.ProjectRestarter.IsRestartRrquested);
            Assert.False(panel.activeSelf);
            Assert.Equal(0, player.Run(3000));
            Assert.Equal("OutGameScene", player.LoadedScene);
        }

        private static void CopyDirectory(string source, string target)
        {
            // Copies every file under source, keeping relative paths and creating each folder
            // first; File.Copy does not overwrite, so target must not already hold these files.
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(target, Path.GetRelativePath(source, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
        }
    }
}
