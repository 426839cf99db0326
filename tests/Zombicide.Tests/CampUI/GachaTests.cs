using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.DB.Trading;
using Selrolor.Zombicide.UI.Gachas;
using Selrolor.Zombicide.UI.Gachas.Groups.Characters;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class GachaTests
    {
        [Fact]
        public void OpeningAGachasRewardsBuysItAndInstallsItsRewards()
        {
            var data = TestPlayer.Boot();
            var gacha = data.Gachas["gc_bronze"];
            var gachas = data.Currencies["mn_gachas"].Count;
            var open = CampScreensTests.ListItem<UICharactersGachaRewardsOpenAction>("GachasButton", UIWindowID.character_gacha_list, item => item.Data == gacha);
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.character_gacha_reward);
            var trade = window.GetComponent<UIGachaBuyTradePromisedAction>();
            IBackendInventoryChanges result = null;
            trade.OnResolvedEvent.AddListener(() => result = UIDbTradePromisedAction.CurrentResult.Result);

            open.GetComponent<Button>().onClick.Invoke();
            Runtime.RunUntil(() => result != null, 100);

            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.character_gacha_reward));
            Assert.Same(gacha, trade.Data);
            Assert.NotNull(result);
            Assert.Equal(gachas - 1, data.Currencies["mn_gachas"].Count);
            var rewards = window.GetComponentInChildren<UICharactersGachaOpenRewardsSumUpEffect>().Data;
            Assert.Same(gacha, rewards.Gacha);
            Assert.NotEmpty(rewards.Rewards);
        }
    }
}
