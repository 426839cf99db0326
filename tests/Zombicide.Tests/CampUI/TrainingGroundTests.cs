/*
 * Opens the profile of ch_doug, levels the character up and then ranks it up through the profile
 * buttons, waiting for each trade's result before the next press. Each result is copied from the
 * shared current trade result inside its resolved handler. Both level and rank end at 2 and both
 * buttons are hidden. The currency bar shows 200 money and 5 gold fewer in total.
 */
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.UI.Buildings.Levels;
using Selrolor.Zombicide.UI.Characters.Levels;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine.StandIn;
using Xunit;

namespace Zombicide.Tests.CampUI
{
    [Collection("Engine")]
    public class TrainingGroundTests
    {
        [Fact]
        public void SurvivorProfileLevelsUpThenRanksUp_TheirButtonsGoAtTheLast()
        {
            var data = TestPlayer.Boot();
            var doug = data.Characters["ch_doug"];
            var money = data.Currencies["mn_money"].Count;
            var gold = data.Currencies["mn_gold"].Count;
            var window = CampScreensTests.Profile(doug);
            var level = window.GetComponentInChildren<UICharacterLevelTradePromisedAction>();
            var rank = window.GetComponentInChildren<UICharacterRankUpdateTradePromisedAction>();
            IBackendInventoryChanges levelResult = null, rankResult = null;
            // CurrentResult is static, so it is copied inside the handler rather than read after
            // both trades have run.
            level.OnResolvedEvent.AddListener(() => levelResult = UIDbTradePromisedAction.CurrentResult.Result);
            rank.OnResolvedEvent.AddListener(() => rankResult = UIDbTradePromisedAction.CurrentResult.Result);

            CampScreensTests.Click(window, "LevelUpButton");
            Runtime.RunUntil(() => levelResult != null, 100);
            CampScreensTests.Click(window, "RankUpButton");
            Runtime.RunUntil(() => rankResult != null, 100);
            // The extra frame lets the buttons update before their active state is checked.
            Runtime.RunFrame();

            Assert.Same(doug.Level, level.Data);
            Assert.Same(doug.Rank, rank.Data);
            Assert.Equal(2, doug.Level.Number);
            Assert.Equal(2, doug.Rank.Number);
            Assert.False(level.gameObject.activeInHierarchy);
            Assert.False(rank.gameObject.activeInHierarchy);
            CampScreensTests.AssertCurrencyBarShows("money", money - 200);
            CampScreensTests.AssertCurrencyBarShows("gold", gold - 5);
        }
    }
}
