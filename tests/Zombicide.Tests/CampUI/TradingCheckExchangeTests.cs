using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Characters.Levels;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class TradingCheckExchangeTests
    {
        [Fact]
        public void MissingMoneyIsExchangedForGoldThenTheLevelUpIsAllowed()
        {
            var data = TestPlayer.Boot();
            var doug = data.Characters["ch_doug"];
            data.Inventory.DirectModification.RemoveFromInventory("mn_money", 900).Done();
            var gold = data.Currencies["mn_gold"].Count;
            var trainingGround = UICampManager.Instance.TrainingGround;
            UIContainer<ICharacterLevel>.InstallInChildren(trainingGround, doug.Level);
            var level = trainingGround.GetComponentInChildren<UICharacterLevelTradePromisedAction>();
            var refused = false;
            level.OnExecutionNotAllowedEvent.AddListener(() => refused = true);

            CampScreensTests.Click(trainingGround, "LevelUpButton");
            var check = UIWindowsManager.Instance.GetWindow(UIWindowID.traiding_check);
            var part = check.GetComponentInChildren<UITradingCheckNotEnoughSoftCurrencyPart>(true);
            part.ShowPart((ITradable)doug.Level, level.TradeOperation, level.TradeMode, null);
            var exchange = part.GetComponentInChildren<UICurrencyExchangePromisedAction>();
            var exchanged = false;
            exchange.OnResolvedEvent.AddListener(() => exchanged = true);
            CampScreensTests.Click(check, "ExchangeButton");
            Runtime.RunUntil(() => exchanged, 100);

            Assert.True(refused);
            Assert.True(UIWindowsManager.Instance.IsOpened(UIWindowID.traiding_check));
            Assert.Equal(200, data.Currencies["mn_money"].Count);
            Assert.Equal(gold - 1, data.Currencies["mn_gold"].Count);
            Assert.True(((IUpdatable)doug.Level).GetUpdatePossibilityState(level.TradeMode).IsFundsAvailable);
        }
    }
}
