/*
 * Passes every mission in a fresh save folder, boots again from that folder and checks that the
 * camp opens the new game popup. It then presses the popup's reset button and waits until no
 * mission is passed. The second boot rebuilds the mission list because the first list belongs to
 * the earlier data.
 */
using System.Linq;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Chapters.Helpers;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class NewGamePlusTests
    {
        [Fact]
        public void CampShowsTheNewGamePopupOnceEveryMissionIsPassedAndItsResetButtonResetsThem()
        {
            var folder = TestPlayer.NewDataFolder();
            var missions = TestPlayer.Boot(folder).Chapters.GetAllMissions().ToList();
            foreach (var mission in missions)
            {
                mission.CompleteMission().Done();
            }
            Runtime.RunUntil(() => missions.All(m => m.IsMissionPassed), 100);

            missions = TestPlayer.Boot(folder).Chapters.GetAllMissions().ToList();
            var windows = UIWindowsManager.Instance;
            var shown = windows.IsOpened(UIWindowID.new_game);
            CampScreensTests.Click(windows.CurrentWindow, "ResetButton");
            Runtime.RunUntil(() => !missions.Any(m => m.IsMissionPassed), 100);

            Assert.True(shown);
            // All and DoesNotContain both hold on an empty list, so this keeps the other checks
            // from passing with no missions at all.
            Assert.NotEmpty(missions);
            Assert.DoesNotContain(missions, m => m.IsMissionPassed);
            Assert.False(NewGamePlusHelpers.WasNewGamePopupShown());
        }
    }
}
