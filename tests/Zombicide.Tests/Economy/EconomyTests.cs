/*
 * Each test boots from a save folder, runs backend calls through the synchronous promise helpers,
 * then boots again from the same folder to check what was saved. xUnit builds a new class instance
 * for every test, so each test gets its own fresh folder; the worked numbers below start from 1000
 * money and 50 gold. The last test also reaches the data reset through the camp UI and waits for
 * the backend to come back with new data.
 */
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using UnityEngine.StandIn;
using Xunit;
using Zombicide.Tests.CampUI;
using static Zombicide.Tests.Economy.Backend;

namespace Zombicide.Tests.Economy
{
    [Collection("Engine")]
    public class EconomyTests
    {
        private readonly string folder = TestPlayer.NewDataFolder();

        [Fact]
        public void BuildingUpgradePaysAndIsKept_ProductionIsCollected()
        {
            var data = TestPlayer.Boot(folder);
            Await(((IBackendBuildingLevelUpdatable)data.Buildings["bu_hospital"].Level).Update());
            var farm = data.Buildings["bu_farm"];
            Assert.Equal(600, farm.RefillConfiguration.ProductionInterval);
            Await(farm.Refill());

            data = TestPlayer.Boot(folder);
            Assert.Equal(1, Count(data, "bl_hospital_2"));
            // The hospital upgrade cost 400: 1000 - 400 leaves 600, so the farm refill added no
            // money.
            Assert.Equal(1000 - 400, data.Currencies["mn_money"].Count);
        }

        [Fact]
        public void CurrenciesAreAddedAndExchanged_WithoutFundsNothingChanges()
        {
            var data = TestPlayer.Boot(folder);
            var gold = data.Currencies["mn_gold"];
            Await(data.Currencies["mn_food"].Add(5));
            Await(gold.Exchange("mn_money", 250));
            // 100 * 100 is 10000 money, which the 47 gold left cannot pay, so the promise is
            // refused and nothing is spent.
            Refused(gold.Exchange("mn_money", 100 * 100));
            Assert.False(gold.GetExchangePossibilityState("mn_money", 100 * 100).IsFundsCurrencyAvailable);

            data = TestPlayer.Boot(folder);
            Assert.Equal(105, data.Currencies["mn_food"].Count);
            // Food goes 100 + 5 = 105; the 250 money cost 3 gold, so gold is 50 - 3 = 47 and money
            // 1000 + 250 = 1250.
            Assert.Equal(50 - 3, data.Currencies["mn_gold"].Count);
            Assert.Equal(1250, data.Currencies["mn_money"].Count);
        }

        [Fact]
        public void GachaDrawPaysItsTokenAndAddsTheDrawnRewards()
        {
            var data = TestPlayer.Boot(folder);
            var gacha = data.Gachas["gc_bronze"];
            // Seeding Unity's random generator makes the draw give the same rewards on every run.
            UnityEngine.Random.InitState(7);
            var changes = Await(gacha.Buy());
            var drawn = changes.PackInventoryChange().RemoveDecInventoryChange();
            // The first draw left no token, so a second draw is refused.
            Refused(gacha.Buy());

            data = TestPlayer.Boot(folder);
            Assert.Equal(0, data.Currencies["mn_gachas"].Count);
            // Each drawn item counts one unit per 100 money or per 2 of anything else, with
            // integer division; for example 100 money and 2 of another item sum to 2.
            Assert.Equal(2, drawn.Sum(change => change.CatalogItem.Id == "mn_money" ? change.Delta / 100 : change.Delta / 2));
            foreach (var change in drawn)
            {
                // Money starts at 1000 and every other drawn currency at 0, so each count is that
                // start plus its delta.
                Assert.Equal((change.CatalogItem.Id == "mn_money" ? 1000 : 0) + change.Delta, data.Currencies[change.CatalogItem.Id].Count);
            }
        }

        [Fact]
        public void PeriodicRewardClaimGivesTheFirstDayOnceAPeriod()
        {
            var data = TestPlayer.Boot(folder);
            var reward = data.PeriodicReward.GetCurrentPeriodicReward();
            Await(reward.ClaimPeriodicRewardReward());
            Refused(reward.ClaimPeriodicRewardReward());

            data = TestPlayer.Boot(folder);
            var state = data.PeriodicReward.GetCurrentPeriodicReward().GetPeriodicRewardState();
            Assert.Equal(1, state.LastClaimDay);
            Assert.Equal(2, state.NextClaimDay);
            // 1000 + 100 for the first day's claim; the refused second claim added nothing.
            Assert.Equal(1100, data.Currencies["mn_money"].Count);
        }

        [Fact]
        public void AchievementProgressIsKeptAndItsRewardClaimedOnce()
        {
            var data = TestPlayer.Boot(folder);
            var achievement = data.Achievements.Values.SelectMany(group => group.Achievements).First(item => item.Id == "ac_have_weapon_1");
            Await(achievement.UpdateAchievementProgress(1));
            Await(achievement.ClaimAchievementReward());
            Refused(achievement.ClaimAchievementReward());

            data = TestPlayer.Boot(folder);
            // 50 starting gold plus a 5 gold reward, paid once despite the second claim.
            Assert.Equal(55, data.Currencies["mn_gold"].Count);
        }

        [Fact]
        public void AutoSaveTutorial_TheSettingsWipeAllSavedData()
        {
            var data = TestPlayer.Boot(folder);
            Await(data.AutoSave.SaveData(new byte[] { 1, 2, 3 }));
            data.Tutorial.SetStepState("step_1", Selrolor.Zombicide.Backend.Tutorials.BackendTutorialStepStates.Finished);

            data = TestPlayer.Boot(folder);
            Assert.Equal(new byte[] { 1, 2, 3 }, data.AutoSave.ReadData());
            Assert.Equal(Selrolor.Zombicide.Backend.Tutorials.BackendTutorialStepStates.Finished, data.Tutorial.GetStepState("step_1"));
            Await(data.AutoSave.RemoveData());
            // Raises gold to 55 so the reset below can be seen returning it to 50.
            Await(data.Currencies["mn_gold"].Add(5));

            // the camp's settings wipe the saved data once confirmed: the project restarts, its loading runs on the wiped data
            data = TestPlayer.Boot(folder);
            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.camp), "SettingsButton");
            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.settings), "ResetDataButton");
            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.confirm_reset_data), "ConfirmButton");
            // Waits until the backend is initialized again and holds a data object other than the
            // one booted above, which shows the project restarted.
            Assert.True(Runtime.RunUntil(() => Singleton<BackendManager>.Instance.IsInitialized && Singleton<BackendManager>.Instance.Data != data, 1000));
            data = Singleton<BackendManager>.Instance.Data;
            Assert.Null(data.AutoSave.ReadData());
            Assert.Equal(50, data.Currencies["mn_gold"].Count);
        }
    }
}
