/*
 * Replays a returning player with the tutorial on: a first boot passes the first story mission and
 * removes the auto save, then a second boot from the same folder collects the daily reward and
 * passes the second mission. The tutorial overlay must stay off until that mission is passed, then
 * turn on with the camp settings step started. A click on the settings button must then open the
 * settings, finish the step and turn the overlay off.
 */
using Selrolor.Zombicide.Backend.Tutorials;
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
            var board = TestPlayer.Boot(folder, firstStart: true);
            board.Missions["ms_story_1_1_1"].CompleteMission().Done();
            board.AutoSave.RemoveData().Done();
            var data = TestPlayer.Boot(folder, firstStart: true);
            var overlay = Object.FindObjectOfType<UITutorialLayerOverlay>().GetComponent<Image>();
            var camp = UIWindowsManager.Instance.GetWindow(UIWindowID.camp);
            // the day's reward shown over the camp at the start is collected first
            Runtime.RunUntil(() => UIWindowsManager.Instance.IsOpened(UIWindowID.daily_rewards), 100);
            Runtime.RunFrame();
            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.daily_rewards), "CollectButton");
            Runtime.RunFrame();
            // Read after the reward popup is collected, so only the mission completion below can
            // turn the overlay on.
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
