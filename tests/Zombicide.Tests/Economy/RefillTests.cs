using System.Threading;
using Selrolor.Zombicide.Backend.Types;
using Xunit;
using static Zombicide.Tests.Economy.Backend;

namespace Zombicide.Tests.Economy
{
    /// <summary>J17's production on BackendTime (the device clock): the farm's level 2 produces 10 food every 2 s, up to 20</summary>
    [Collection("Engine")]
    public class RefillTests
    {
        private readonly string folder = TestPlayer.NewDataFolder();

        [Fact]
        public void FarmProducesByItsIntervalUpToItsLimit_ACollectAddsWhatWasProducedAndIsKept()
        {
            var data = TestPlayer.Boot(folder);
            Await(((IBackendBuildingLevelUpdatable)data.Buildings["bu_farm"].Level).Update());
            int food = Count(data, "mn_food");
            Assert.Equal(0, data.Buildings["bu_farm"].GetRefillStatus().ProducedCount);

            // an interval and a half: one production, collected; the half interval begun goes on
            Thread.Sleep(3000);
            Assert.Equal(10, data.Buildings["bu_farm"].GetRefillStatus().ProducedCount);
            Await(data.Buildings["bu_farm"].Refill());
            Assert.Equal(food + 10, Count(data, "mn_food"));
            Assert.Equal(0, data.Buildings["bu_farm"].GetRefillStatus().ProducedCount);
            Thread.Sleep(1500);
            Assert.Equal(10, data.Buildings["bu_farm"].GetRefillStatus().ProducedCount);

            // three intervals since the last one collected: the limit
            data = TestPlayer.Boot(folder);
            Thread.Sleep(3500);
            Assert.Equal(20, data.Buildings["bu_farm"].GetRefillStatus().ProducedCount);
            Await(data.Buildings["bu_farm"].Refill());

            data = TestPlayer.Boot(folder);
            Assert.Equal(food + 30, Count(data, "mn_food"));
            Assert.Equal(0, data.Buildings["bu_farm"].GetRefillStatus().ProducedCount);
        }
    }
}
