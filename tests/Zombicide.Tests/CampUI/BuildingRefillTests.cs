using System.Threading;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Buildings.Refilling;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class BuildingRefillTests
    {
        [Fact]
        public void RefillButtonCollectsWhatTheFarmProduced()
        {
            var data = TestPlayer.Boot();
            var farm = data.Buildings["bu_farm"];
            var upgraded = false;
            ((IBackendBuildingLevelUpdatable)farm.Level).Update().Done(c => upgraded = true);
            Runtime.RunUntil(() => upgraded, 100);
            var food = data.Currencies["mn_food"].Count;
            var window = UIWindowsManager.Instance.Open(UIWindowID.building_profile);
            UIContainer<IBackendBuilding>.InstallInChildren(window, farm);
            var refill = window.GetComponentInChildren<UIBuildingRefillPromisedAction>();
            IBackendInventoryChanges changes = null;
            data.Inventory.InventoryChanged += c => changes = c;
            var resolved = false;
            refill.OnResolvedEvent.AddListener(() => resolved = true);

            // an interval and a half of the farm's level 2 (10 food every 2 s)
            Thread.Sleep(3000);
            CampScreensTests.Click(window, "RefillButton");
            Runtime.RunUntil(() => resolved, 100);

            Assert.True(resolved);
            Assert.NotNull(changes);
            Assert.Equal(food + 10, data.Currencies["mn_food"].Count);
            Assert.Equal(0, farm.GetRefillStatus().ProducedCount);
        }
    }
}
