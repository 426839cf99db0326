using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Purchases;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class PromopackTests
    {
        [Fact]
        public void PromopackBuyButtonPurchasesThePackForItsPrice()
        {
            var data = TestPlayer.Boot();
            var pack = data.Purchases["gp_money_pack"];
            var money = data.Currencies["mn_money"].Count;
            var gold = data.Currencies["mn_gold"].Count;
            var show = Object.FindObjectOfType<UIPurchaseShowPopupAction>();
            show.Data = pack;
            show.Execute();
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.promopack);
            var purchase = window.GetComponentInChildren<UIPurchasePromisedAction>();
            var resolved = false;
            purchase.OnResolvedEvent.AddListener(() => resolved = true);

            CampScreensTests.Click(window, "BuyButton");
            Runtime.RunUntil(() => resolved, 100);

            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.promopack));
            Assert.Same(pack, purchase.Data);
            Assert.True(resolved);
            Assert.Equal(money + 500, data.Currencies["mn_money"].Count);
            Assert.Equal(gold - 10, data.Currencies["mn_gold"].Count);
        }
    }
}
