/*
 * Leaves too little money for a level up of ch_doug, presses the level up and follows the trading
 * check it opens. The action is refused first, and the check shows the missing money and its price
 * in gold. Its exchange button buys the money and lets the level up finish. Afterwards the check
 * is closed, the level is 2, money is 0 and the currency bar shows one gold less.
 */
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Characters.Levels;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class TradingCheckExchangeTests
    {
        [Fact]
        public void MissingMoneyIsExchangedForGoldThenTheLevelUpResumes()
        {
            var data = TestPlayer.Boot();
            var doug = data.Characters["ch_doug"];
            // Removing 900 leaves 100 money here, which is 100 short of the 200 the level up costs
            // according to the checks below.
            data.Inventory.DirectModification.RemoveFromInventory("mn_money", 900).Done();
            var gold = data.Currencies["mn_gold"].Count;
            var window = CampScreensTests.Profile(doug);
            var level = window.GetComponentInChildren<UICharacterLevelTradePromisedAction>();
            var refused = false;
            level.OnExecutionNotAllowedEvent.AddListener(() => refused = true);
            var resolved = false;
            level.OnResolvedEvent.AddListener(() => resolved = true);

            CampScreensTests.Click(window, "LevelUpButton");
            var check = UIWindowsManager.Instance.GetWindow(UIWindowID.traiding_check);
            // Checked right after the click with no frame run, so the refusal and the opening of
            // the check happen within the click.
            Assert.True(refused);
            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.traiding_check));
            Runtime.RunFrame();
            // it says what is missing and its price in gold
            Assert.Equal("100", check.transform.Find("NotEnoughSoftCurrency/Missing").GetComponent<Text>().text);
            Assert.Equal("1", check.transform.Find("NotEnoughSoftCurrency/Cost").GetComponent<Text>().text);
            CampScreensTests.Click(check, "ExchangeButton");
            Runtime.RunUntil(() => resolved, 100);

            // 100 money were missing: 1 gold buys them, then the level up pays its 200
            Assert.False(UIWindowsManager.Instance.IsOpened(UIWindowID.traiding_check));
            Assert.Equal(2, doug.Level.Number);
            Assert.Equal(0, data.Currencies["mn_money"].Count);
            CampScreensTests.AssertCurrencyBarShows("gold", gold - 1);
        }
    }
}
