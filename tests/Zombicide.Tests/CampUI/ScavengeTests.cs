using Selrolor.Zombicide.UI;
using UnityEngine.StandIn;
using Xunit;
using Difficulty = Selrolor.Zombicide.Constants.ConstantsDifficulties.Difficulty;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class ScavengeTests
    {
        [Fact]
        public void ScavengeDifficultyButtonSetsTheDifficultyOnceTheCityHallIsLevelledUpFromItsProfile()
        {
            var data = TestPlayer.Boot();
            var scavenge = data.Scavenge;
            var changed = 0;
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
        }
    }
}
