using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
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
        public void SurvivorProfileLevelsUpThenRanksUp()
        {
            var data = TestPlayer.Boot();
            var doug = data.Characters["ch_doug"];
            var money = data.Currencies["mn_money"].Count;
            var gold = data.Currencies["mn_gold"].Count;
            var window = UIWindowsManager.Instance.Open(UIWindowID.character_profile);
            UIContainer<ICharacter>.InstallInChildren(window, doug);
            var trainingGround = UICampManager.Instance.TrainingGround;
            var level = trainingGround.GetComponentInChildren<UICharacterLevelTradePromisedAction>(true);
            var rank = trainingGround.GetComponentInChildren<UICharacterRankUpdateTradePromisedAction>(true);
            IBackendInventoryChanges levelResult = null, rankResult = null;
            level.OnResolvedEvent.AddListener(() => levelResult = UIDbTradePromisedAction.CurrentResult.Result);
            rank.OnResolvedEvent.AddListener(() => rankResult = UIDbTradePromisedAction.CurrentResult.Result);

            CampScreensTests.Click(window, "TrainingButton");
            CampScreensTests.Click(window, "CloseButton");
            Runtime.RunFrame();
            Assert.True(trainingGround.gameObject.activeInHierarchy);
            CampScreensTests.Click(trainingGround, "LevelUpButton");
            Runtime.RunUntil(() => levelResult != null, 100);
            CampScreensTests.Click(trainingGround, "RankUpButton");
            Runtime.RunUntil(() => rankResult != null, 100);

            Assert.Same(doug.Level, level.Data);
            Assert.Same(doug.Rank, rank.Data);
            Assert.Equal(2, doug.Level.Number);
            Assert.Equal(2, doug.Rank.Number);
            Assert.Equal(money - 200, data.Currencies["mn_money"].Count);
            Assert.Equal(gold - 5, data.Currencies["mn_gold"].Count);
        }
    }
}
