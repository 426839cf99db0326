/*
 * Boots the game backend through TestPlayer and checks the result. The first test checks that the
 * currency, character, mission and building catalogs hold known entries from the shipped data. The
 * second checks that booting again on the same data folder logs into the same account and finds a
 * currency change made before it.
 */
using Selrolor.Zombicide.Authentication;
using Xunit;
using Zenject;

namespace Zombicide.Tests.Backend
{
    [Collection("Engine")]
    public class BackendBootTests
    {
        [Fact]
        public void BootFillsTheCatalogsFromTheShippedData()
        {
            var data = TestPlayer.Boot();

            Assert.True(data.Currencies.ContainsKey("mn_gold"));
            Assert.True(data.Characters.ContainsKey("ch_doug"));
            Assert.Equal(4, data.Missions.Count);
            Assert.True(data.Buildings.ContainsKey("bu_hospital"));
        }

        [Fact]
        public void SecondStartLogsIntoTheSameAccountAndFindsTheSavedInventory()
        {
            var folder = TestPlayer.NewDataFolder();
            var data = TestPlayer.Boot(folder);
            var account = ZenjectLocator.Container.Resolve<AuthenticationLogin>().AccountId;
            var gold = data.Currencies["mn_gold"];
            var count = gold.Count;
            gold.Add(25).Done();

            data = TestPlayer.Boot(folder);

            Assert.Equal(account, ZenjectLocator.Container.Resolve<AuthenticationLogin>().AccountId);
            Assert.Equal(count + 25, data.Currencies["mn_gold"].Count);
        }
    }
}
