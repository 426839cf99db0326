/*
 * Checks inventory rules on the live backend. It covers how pending optimistic and pessimistic
 * changes affect each count state, and whether a gacha draw follows its weights under a fixed
 * seed. It also checks that a refused direct modification leaves every currency unchanged, also
 * after a reboot.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Gachas;
using Xunit;
using static Zombicide.Tests.Economy.Backend;

namespace Zombicide.Tests.Economy
{
    [Collection("Engine")]
    public class RulesTests
    {
        private readonly string folder = TestPlayer.NewDataFolder();

        [Fact]
        public void PendingOptimisticChangesShowToTheUser_PendingDecrementsOfBothModesReserveFunds()
        {
            var inventory = TestPlayer.Boot(folder).Inventory;
            var money = inventory.GuarantyInventoryItem(inventory.GetCatalogResource<Item>("mn_money"));
            var optimistic = new BackendInventoryChanges(inventory, BackendInventoryOperationMode.Optimistic);
            optimistic.AddCountChange(money, BackendInventoryItemCountType.Free, -100);
            var pessimistic = new BackendInventoryChanges(inventory);
            pessimistic.AddCountChange(money, BackendInventoryItemCountType.Free, -200);
            var tooMuch = new BackendInventoryChanges(inventory);
            tooMuch.AddCountChange(money, BackendInventoryItemCountType.Free, -701);
            // Both pending changes reserve money: 1000 - 100 - 200 leaves 700, so the -701 change
            // is refused.
            Await(inventory.BeginInventoryTransaction(optimistic));
            Await(inventory.BeginInventoryTransaction(pessimistic));
            Refused(inventory.BeginInventoryTransaction(tooMuch));

            int Money(BackendInventoryItemCountState state) => inventory.GetCatalogItemCount("mn_money", BackendInventoryItemCountType.Free, state);
            // User shows committed money plus pending optimistic changes (1000 - 100); Pessimistic
            // holds only the pending pessimistic total; All subtracts every pending change.
            Assert.Equal(900, Money(BackendInventoryItemCountState.User));
            Assert.Equal(1000, Money(BackendInventoryItemCountState.Commited));
            Assert.Equal(-200, Money(BackendInventoryItemCountState.Pessimistic));
            Assert.Equal(700, Money(BackendInventoryItemCountState.All));

            Await(inventory.CommitInventoryTransaction(pessimistic));
            Await(inventory.RollbackInventoryTransaction(optimistic));
            // Committing applies the -200 and rolling back drops the -100, so 1000 - 200 = 800.
            Assert.Equal(800, Money(BackendInventoryItemCountState.User));
        }

        [Fact]
        public void GachaDrawFollowsTheWeightsOverTheSeededRandom()
        {
            var gacha = TestPlayer.Boot(folder).Inventory.GetCatalogResource<GachaConfig>("gc_bronze");
            // Seeding Unity's random makes the draws repeatable, so fixed ranges can be asserted.
            UnityEngine.Random.InitState(11);
            // The 2000 draws yield 4000 rewards, counted here by item label; the weights give
            // expected counts of 1500 doug, 500 amy and 2000 money, and the ranges below allow
            // ±100, ±70 and ±100 around them.
            var drawn = Enumerable.Range(0, 2000).SelectMany(i => BackendGachasService.DrawRewards(gacha)).GroupBy(reward => reward.ItemLabel)
                .ToDictionary(group => group.Key, group => group.Count());

            // 4000 rewards over the weights 3 : 1 : 4
            Assert.InRange(drawn["cc_doug"], 1400, 1600);
            Assert.InRange(drawn["cc_amy"], 430, 570);
            Assert.InRange(drawn["mn_money"], 1900, 2100);
        }

        [Fact]
        public void RefusedModificationChangesNothing()
        {
            var data = TestPlayer.Boot(folder);
            // The 51 gold is one more than the 50 held; the test expects the whole modification
            // refused, with neither the food nor the money entry applied.
            Refused(data.Inventory.DirectModification.ModifyFromInventory(
                new Dictionary<string, uint> { { "mn_food", 5 } },
                new Dictionary<string, uint> { { "mn_money", 500 }, { "mn_gold", 51 } }));
            Assert.Equal(1000, data.Currencies["mn_money"].Count);

            // Rebooting shows the refusal also left the saved data untouched.
            data = TestPlayer.Boot(folder);
            Assert.Equal(1000, data.Currencies["mn_money"].Count);
            Assert.Equal(100, data.Currencies["mn_food"].Count);
            Assert.Equal(50, data.Currencies["mn_gold"].Count);
        }
    }
}
