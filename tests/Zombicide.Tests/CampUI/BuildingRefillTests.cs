/*
 * Boots a test player and opens the farm's building profile from the camp window. It levels the
 * farm up through the profile's trade, waits in real time, then collects what the farm produced
 * with the refill button. Flags set by OnResolvedEvent listeners let Runtime.RunUntil wait for
 * each asynchronous trade. A handler on InventoryChanged captures the change set the refill
 * produces.
 */
using System.Threading;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Buildings.Refilling;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class BuildingRefillTests
    {
        [Fact]
        public void FarmProfileLevelsTheFarmUpThenItsRefillButtonCollectsWhatItProduced()
        {
            var data = TestPlayer.Boot();
            var farm = data.Buildings["bu_farm"];
            var money = data.Currencies["mn_money"].Count;
            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.camp), "farmButton");
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.building_profile);
            var level = window.GetComponentInChildren<UIDbTradePromisedAction<IBackendBuildingLevel>>();
            var upgraded = false;
            // The listener is added before the click, so a resolution during the click itself is
            // not missed.
            level.OnResolvedEvent.AddListener(() => upgraded = true);
            CampScreensTests.Click(window, "LevelUpButton");
            Runtime.RunUntil(() => upgraded, 100);
            // One more frame lets the profile refresh after the trade resolves, which hides the
            // level trade.
            Runtime.RunFrame();
            Assert.Equal(2, farm.Level.Number);
            Assert.False(level.gameObject.activeInHierarchy);
            var food = data.Currencies["mn_food"].Count;
            var refill = window.GetComponentInChildren<UIBuildingRefillPromisedAction>();
            IBackendInventoryChanges changes = null;
            data.Inventory.InventoryChanged += c => changes = c;
            var resolved = false;
            refill.OnResolvedEvent.AddListener(() => resolved = true);

            // an interval and a half of the farm's level 2 (10 food every 2 s)
            Thread.Sleep(3000);
            CampScreensTests.Click(window, "RefillButton");
            Runtime.RunUntil(() => resolved, 100);

            Assert.NotNull(changes);
            Assert.Equal(food + 10, data.Currencies["mn_food"].Count);
            // Collecting resets the farm's produced count to zero.
            Assert.Equal(0, farm.GetRefillStatus().ProducedCount);
            CampScreensTests.AssertCurrencyBarShows("food", food + 10);
            // The refill also takes money.
            Assert.True(data.Currencies["mn_money"].Count < money);
        }
    }
}
