/*
 * Buys a paid bundle through the purchasing layer and checks after a reboot that both its
 * survivors are owned and that Amy comes with a weapon.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine.Purchasing.StandIn;
using Xunit;
using static Zombicide.Tests.Economy.Backend;

namespace Zombicide.Tests.Economy
{
    [Collection("Engine")]
    public class StoreTests
    {
        private readonly string folder = TestPlayer.NewDataFolder();

        [Fact]
        public void PaidBundleUnlocksItsSurvivorsAndIsKept()
        {
            var data = TestPlayer.Boot(folder);
            Assert.Equal(0, Count(data, "cu_amy"));
            // Static switch that makes purchases succeed; Reset in the finally block restores the
            // static state so later tests in the Engine collection see the default even if an
            // assertion fails.
            StoreStandIn.PayPurchases = true;
            try
            {
                data.IAP.PurchaseProduct("com.selrolor.zombicide.bundle_doug_amy", false);
                Assert.Single(StoreStandIn.PaidTransactions);
            }
            finally
            {
                StoreStandIn.Reset();
            }

            data = TestPlayer.Boot(folder);
            Assert.Equal(1, Count(data, "cu_doug"));
            Assert.Equal(1, Count(data, "cu_amy"));
            Assert.NotNull(((IBackendCharacter)data.Characters["ch_amy"]).Hands.LeftHandWeapon);
        }
    }
}
