/*
 * Opens the bronze gacha from the camp's gacha list. It checks that the purchase spends a token,
 * opens the reward window and shows one card for each reward. A second purchase without tokens
 * must bring the trading check to the front instead of the rewards. The trade's OnResolvedEvent
 * listener captures the inventory changes of the purchase.
 */
using System.Linq;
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
        public void OpeningAGachaBuysItThenShowsItsRewards_WithoutTokensTheTradingCheckIsInFront()
        {
            var data = TestPlayer.Boot();
            var gacha = data.Gachas["gc_bronze"];
            var gachas = data.Currencies["mn_gachas"].Count;
            var trade = CampScreensTests.ListItem<UIGachaBuyTradePromisedAction>("GachasButton", UIWindowID.character_gacha_list, item => item.Data == gacha);
            var window = UIWindowsManager.Instance.GetWindow(UIWindowID.character_gacha_reward);
            IBackendInventoryChanges result = null;
            // CurrentResult is read inside the listener, at the moment the trade resolves.
            trade.OnResolvedEvent.AddListener(() => result = UIDbTradePromisedAction.CurrentResult.Result);

            trade.GetComponent<Button>().onClick.Invoke();
            Runtime.RunUntil(() => result != null, 100);

            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.character_gacha_reward));
            Assert.NotNull(result);
            // Opening the gacha spent one token.
            Assert.Equal(gachas - 1, data.Currencies["mn_gachas"].Count);
            var rewards = window.GetComponentInChildren<UICharactersGachaOpenRewardsSumUpEffect>().Data;
            Assert.Same(gacha, rewards.Gacha);
            Assert.NotEmpty(rewards.Rewards);
            // a card a reward, still there frames later
            Runtime.RunUntil(() => false, 30);
            // Reward cards are counted by their name prefix among the window's RectTransforms.
            Assert.Equal(rewards.Rewards.Count, window.GetComponentsInChildren<UnityEngine.RectTransform>().Count(card => card.name.StartsWith("GachaRewardCard")));

            // no token left: the trading check at once, in front, and no rewards window
            CampScreensTests.Click(window, "CloseButton");
            Runtime.RunFrame();
            trade.GetComponent<Button>().onClick.Invoke();
            Runtime.RunFrame();
            // The trading check must be the current window, in front of the others.
            Assert.Equal(UIWindowID.traiding_check, UIWindowsManager.Instance.CurrentWindow.Id);
            Assert.False(UIWindowsManager.Instance.IsOpened(UIWindowID.character_gacha_reward));
        }
    }
}
