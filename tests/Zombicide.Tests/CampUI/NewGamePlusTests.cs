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
        public void NewGameResetButtonResetsEveryPassedMission()
        {
            var data = TestPlayer.Boot();
            var missions = data.Chapters.GetAllMissions().ToList();
            foreach (var mission in missions)
            {
                mission.CompleteMission().Done();
            }
            Runtime.RunUntil(() => missions.All(m => m.IsMissionPassed), 100);
            NewGamePlusHelpers.MarkNewGamePopupAsShown();
            var window = UIWindowsManager.Instance.Open(UIWindowID.new_game);

            CampScreensTests.Click(window, "ResetButton");
            Runtime.RunUntil(() => !missions.Any(m => m.IsMissionPassed), 100);

            Assert.NotEmpty(missions);
            Assert.DoesNotContain(missions, m => m.IsMissionPassed);
            Assert.False(NewGamePlusHelpers.WasNewGamePopupShown());
        }
    }
}
