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
        public void ScavengeDifficultyButtonSetsTheDifficultyOnceTheCityHallUnlocksIt()
        {
            var data = TestPlayer.Boot();
            var scavenge = data.Scavenge;
            var changed = 0;
            scavenge.PropertyChanged += (s, e) => changed++;
            var window = UIWindowsManager.Instance.Open(UIWindowID.scavenge_list);
            Runtime.RunFrame();

            CampScreensTests.Click(window, "hardButton");
            Runtime.RunFrame();
            var lockedDifficulty = scavenge.Difficulty;
            data.Inventory.DirectModification.AddToInventory("bl_city_hall_2").Done();
            CampScreensTests.Click(window, "hardButton");
            Runtime.RunUntil(() => changed > 0, 100);

            Assert.Equal(Difficulty.normal, lockedDifficulty);
            Assert.Equal(Difficulty.hard, scavenge.Difficulty);
            Assert.Equal(1, changed);
        }
    }
}
