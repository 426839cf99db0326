/*
 * Opens the shop from the camp and presses two of its items: the money pack must resolve, and the
 * starter pack must raise its rejection event. The shop stays open and the store lists no paid
 * transaction. A fresh boot from the same folder shows 500 more money, so the bought pack was
 * saved.
 */
using System.Linq;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Purchases;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class ShopTests
    {
        [Fact]
        public void ShopButtonOpensTheListWhoseItemBuysItsPack_ThePackForRealMoneyIsRefusedByTheStore()
        {
            var folder = TestPlayer.NewDataFolder();
            var data = TestPlayer.Boot(folder);
            var money = data.Currencies["mn_money"].Count;
            var manager = UIWindowsManager.Instance;

            CampScreensTests.Click(manager.GetWindow(UIWindowID.camp), "ShopButton");
            Runtime.RunFrame();
            var items = manager.GetWindow(UIWindowID.shop).GetComponentsInChildren<UIPurchasePromisedAction>();
            // Single throws unless exactly one shop item carries this purchase, so a missing or
            // duplicated entry fails here.
            var item = items.Single(p => p.Data == data.Purchases["gp_money_pack"]);
            var resolved = false;
            item.OnResolvedEvent.AddListener(() => resolved = true);
            // The button's onClick is invoked directly rather than through the window click
            // helper.
            item.GetComponent<Button>().onClick.Invoke();
            Runtime.RunUntil(() => resolved, 100);
            var starter = items.Single(p => p.Data == data.Purchases["ip_starter_pack"]);
            var rejected = false;
            starter.OnRejectedEvent.AddListener(() => rejected = true);
            starter.GetComponent<Button>().onClick.Invoke();
            Runtime.RunUntil(() => rejected, 100);

            Assert.True(manager.IsOpened(UIWindowID.shop));
            Assert.True(resolved);
            Assert.True(rejected);
            Assert.Empty(UnityEngine.Purchasing.StandIn.StoreStandIn.PaidTransactions);
            Assert.Equal(money + 500, TestPlayer.Boot(folder).Currencies["mn_money"].Count);
        }
    }
}
