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
        public void ShopButtonOpensTheListWhoseItemBuysItsPack()
        {
            var data = TestPlayer.Boot();
            var money = data.Currencies["mn_money"].Count;
            var manager = UIWindowsManager.Instance;

            CampScreensTests.Click(manager.GetWindow(UIWindowID.camp), "ShopButton");
            Runtime.RunFrame();
            var window = manager.GetWindow(UIWindowID.shop);
            var item = window.GetComponentsInChildren<UIPurchasePromisedAction>().Single(p => p.Data == data.Purchases["gp_money_pack"]);
            var resolved = false;
            item.OnResolvedEvent.AddListener(() => resolved = true);
            item.GetComponent<Button>().onClick.Invoke();
            Runtime.RunUntil(() => resolved, 100);

            Assert.True(manager.IsOpened(UIWindowID.shop));
            Assert.True(resolved);
            Assert.Equal(money + 500, data.Currencies["mn_money"].Count);
        }
    }
}
