/*
 * Picks the first weapon whose level can be sold, opens it from the workshop's weapon inventory,
 * presses scrap on its profile and confirms on the scrap popup. The confirm's trade action must
 * carry the weapon's level, and its result must be the same change object the inventory reported.
 * Money rises by 20, the level is no longer sellable and the popup closes.
 */
using System.Linq;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.DB.Trading;
using Selrolor.Zombicide.UI.Lists;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class WeaponScrapTests
    {
        [Fact]
        public void ScrapPopupSellsTheWeaponForItsSellPrice()
        {
            var data = TestPlayer.Boot();
            var weapon = data.Weapons.Values.First(w => ((ISellable)w.Level).GetSellState().Status == TradeStatus.Available);
            var money = data.Currencies["mn_money"].Count;
            IBackendInventoryChanges changes = null;
            data.Inventory.InventoryChanged += c => changes = c;
            // The null-conditional skips list items that have no data instead of throwing.
            CampScreensTests.ListItem<UIListItemSelectAction>("WorkshopButton", UIWindowID.weapon_inventory, item => item.Data?.Data == weapon).GetComponent<Button>().onClick.Invoke();

            CampScreensTests.Click(UIWindowsManager.Instance.GetWindow(UIWindowID.weapon_profile), "ScrapButton");
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.trading_scrap_weapon_confirm);
            // Passing true finds the trade action even on an inactive object.
            var trade = window.GetComponentInChildren<UIDbTradePromisedAction<IWeaponLevel>>(true);
            IBackendInventoryChanges result = null;
            trade.OnResolvedEvent.AddListener(() => result = UIDbTradePromisedAction.CurrentResult.Result);
            CampScreensTests.Click(window, "ScrapButton");
            Runtime.RunUntil(() => result != null, 100);
            Runtime.RunFrame();

            Assert.Same(weapon.Level, trade.Data);
            Assert.NotNull(result);
            // Same checks reference identity: the inventory handler received the very object the
            // trade resolved with.
            Assert.Same(result, changes);
            Assert.Equal(money + 20, data.Currencies["mn_money"].Count);
            Assert.NotEqual(TradeStatus.Available, ((ISellable)weapon.Level).GetSellState().Status);
            Assert.False(UIWindowsManager.Instance.IsOpened(UIWindowID.trading_scrap_weapon_confirm));
        }
    }
}
