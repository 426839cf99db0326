using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Tutorials;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class OutGameTutorialTests
    {
        [Fact]
        public void CampStepLocksTheScreenOnceItsMissionIsPassedUntilItsTargetIsClicked()
        {
            // a returning player with the tutorial on: the first mission was played and passed
            var folder = TestPlayer.NewDataFolder();
            var player = TestPlayer.Create(folder, firstStart: true);
            player.Start();
            Assert.Equal(0, player.Run(3000));
            var board = Singleton<BackendManager>.Instance.Data;
            board.Missions["ms_story_1_1_1"].CompleteMission().Done();
            board.AutoSave.RemoveData().Done();
            player = TestPlayer.Create(folder, firstStart: true);
            player.Start();
            Assert.Equal(0, player.Run(3000));
            Runtime.RunUntil(() => UIWindowsManager.Instance.IsInitialized, 100);
            var data = Singleton<BackendManager>.Instance.Data;
            var overlay = Object.FindObjectOfType<UITutorialLayerOverlay>().GetComponent<Image>();
            var camp = UIWindowsManager.Instance.GetWindow(UIWindowID.camp);
            Runtime.RunFrame();
            var shownBeforeTheMission = overlay.enabled;

            data.Missions["ms_story_1_1_2"].CompleteMission().Done();
            var shown = Runtime.RunUntil(() => overlay.enabled, 100);
            var started = data.Tutorial.GetStepState("tu_camp_settings");
            CampScreensTests.Click(camp, "SettingsButton");
            Runtime.RunFrame();

            Assert.False(shownBeforeTheMission);
            Assert.True(shown);
            Assert.Equal(BackendTutorialStepStates.Started, started);
            Assert.False(overlay.enabled);
            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.settings));
            Assert.Equal(BackendTutorialStepStates.Finished, data.Tutorial.GetStepState("tu_camp_settings"));
        }
    }
}
