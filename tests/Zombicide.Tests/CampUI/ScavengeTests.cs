/*
 * Drives the scavenge screen in two parts. First the hard difficulty button is pressed with the
 * city hall at level 1, which leaves the difficulty at normal and raises no change. It is pressed
 * again after the city hall reaches level 2, which sets hard and raises exactly one
 * PropertyChanged. Then the current scavenge mission is skipped with too little gold, which opens
 * the trading check and keeps the mission. Two skips with enough gold move it to another mission
 * and back, and its team button and Start then set up a board with that mission.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Missions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Difficulty = Selrolor.Zombicide.Constants.ConstantsDifficulties.Difficulty;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class ScavengeTests
    {
        [Fact]
        public void ScavengeDifficultyButtonSetsTheDifficultyOnceTheCityHallIsLevelledUp_ItsMissionIsSkippedForGoldAndPlayedFromItsTeamButton()
        {
            var data = TestPlayer.Boot();
            var scavenge = data.Scavenge;
            var changed = 0;
            // Counts every property change, so the later check for exactly 1 shows the first hard
            // press changed nothing.
            scavenge.PropertyChanged += (s, e) => changed++;
            var camp = UIWindowsManager.Instance.GetWindow(UIWindowID.camp);
            CampScreensTests.Click(camp, "ScavengeButton");
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.scavenge_list);
            Runtime.RunFrame();

            CampScreensTests.Click(window, "hardButton");
            Runtime.RunFrame();
            var lockedDifficulty = scavenge.Difficulty;
            CampScreensTests.Click(window, "CloseButton");
            CampScreensTests.Click(camp, "city_hallButton");
            var cityHall = UIWindowsManager.Instance.GetWindow(UIWindowID.building_profile);
            CampScreensTests.Click(cityHall, "LevelUpButton");
            Runtime.RunUntil(() => data.Buildings["bu_city_hall"].Level.Number == 2, 100);
            CampScreensTests.Click(cityHall, "CloseButton");
            CampScreensTests.Click(camp, "ScavengeButton");
            Runtime.RunFrame();
            CampScreensTests.Click(window, "hardButton");
            Runtime.RunUntil(() => changed > 0, 100);

            Assert.Equal(Difficulty.normal, lockedDifficulty);
            Assert.Equal(Difficulty.hard, scavenge.Difficulty);
            Assert.Equal(1, changed);

            // its mission: the skip is refused with fewer than its 5 gold, then takes them for the other mission (twice: back
            // to the first), whose team button leads to the team selection, whose start plays it
            var mission = window.GetComponentInChildren<UIMissionDefineTeamAction>();
            var skipped = scavenge.CurrentMission;
            Assert.Same(skipped, mission.Data);
            // Leaves exactly 4 gold, the count minus (count minus 4); the uint cast needs at least
            // 4 gold to start with.
            data.Inventory.DirectModification.RemoveFromInventory("mn_gold", (uint)data.Currencies["mn_gold"].Count - 4).Done();
            CampScreensTests.Click(window, "SkipButton");
            Assert.Equal(UIWindowID.traiding_check, UIWindowsManager.Instance.CurrentWindow.Id);
            Assert.Same(skipped, scavenge.CurrentMission);
            CampScreensTests.Click(UIWindowsManager.Instance.CurrentWindow, "CloseButton");
            // 4 plus 6 gives 10 gold, enough for two skips at 5 each: 10, then 5, then 0.
            data.Currencies["mn_gold"].Add(6).Done();
            CampScreensTests.Click(window, "SkipButton");
            Runtime.RunUntil(() => scavenge.CurrentMission != skipped, 100);
            Assert.Equal(5, data.Currencies["mn_gold"].Count);
            Assert.NotSame(skipped, mission.Data);
            CampScreensTests.Click(window, "SkipButton");
            Runtime.RunUntil(() => scavenge.CurrentMission == skipped, 100);
            // The extra frame gives the window a frame to update before the define team action's
            // data is compared again.
            Runtime.RunFrame();
            Assert.Equal(0, data.Currencies["mn_gold"].Count);
            Assert.Same(skipped, mission.Data);
            Assert.Equal("ms_scavenge_1_1", ((IId)mission.Data).Id);
            CampScreensTests.Click(window, "TeamButton");
            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.mission_team_selection), "Start");
            Runtime.RunUntil(() => Object.FindObjectOfType<BoardGameSetuper>() != null && Object.FindObjectOfType<BoardGameSetuper>().IsSetUp, 200);
            Assert.Equal("ms_scavenge_1_1", Object.FindObjectOfType<BoardGameSetuper>().MissionId);
        }
    }
}
