/*
 * Carries out a mission pass reward purchase for story and scavenge missions. Buy checks its
 * preconditions and returns a rejected promise if any check fails. Otherwise it works out which
 * resources to take from the user, capping each at the amount the user holds. It then queues the
 * supplied promote function on the shared mission promise queue. The possibility state reports
 * funds as available for regular buys, because a purchase never takes more than the user owns.
 */
using System;
using System.Collections.Generic;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using RSG;

namespace Selrolor.Zombicide.Backend.Missions
{
    public class BackendMissionPassRewardsPromotionStoryScavenge : BackendMissionPassRewardsPromotion
    {
        /// <summary>
        /// Called with the computed removals to perform the actual promotion. Buy refuses to run
        /// when it is null.
        /// </summary>
        protected Func<BackendMissionAddedRemovedItems, IPromise> promoteFunc;

        public BackendMissionPassRewardsPromotionStoryScavenge(IBackendInventoryCatalogItem item, IBackendMission mission, IBackendInventory inventory, Func<BackendMissionAddedRemovedItems, IPromise> promoteFunc) : base(item, mission, inventory)
        {
            this.promoteFunc = promoteFunc;
        }

        public override IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular)
        {
            // Each check below runs only while promise is still null, so the first failing check
            // sets the rejection and later checks are skipped.
            var promise = default(IPromise<IBackendInventoryChanges>);

            if (promise == null)
            {
                if (BuyableItem == null || promoteFunc == null)
                {
                    promise = Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException("Object is not initialized properly"));
                }
            }

            if (promise == null)
            {
                if (mission == null || !mission.IsMissionPassTransactionActive)
                {
                    promise = Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException("Mission pass transaction is not started"));
                }
            }

            if (promise == null)
            {
                var addedRemovedItems = new BackendMissionAddedRemovedItems();

                // The server price is split into resource ids and amounts.
                var price = BuyableItem.GetBuyServerPrice(mode);

                if (price != null)
                {
                    foreach (var price_pair in (Dictionary<string, uint>) price)
                    {
                        var resource = price_pair.Key;
                        // Caps the removal at the user's free count. For example, a price of 5
                        // with 3 free removes 3, and a price of 5 with 0 free removes nothing.
                        var count = (uint)Math.Min(price_pair.Value, inventory.GetCatalogItemCount(resource, BackendInventoryItemCountType.Free, BackendInventoryItemCountState.User));

                        if (count != 0)
                        {
                            BackendMissionAddedRemovedItems.AddItemTo(addedRemovedItems.RemovedItems, resource, count);
                        }
                    }
                }

                // Queued on BackendMission's static queue, so the promote call waits until
                // operations already in that queue have run.
                promise = BackendMission.PromisesQueue.Enqueue(Promise.Resolved, true).Then(() =>
                {
                    return promoteFunc(addedRemovedItems);
                }).Then<IBackendInventoryChanges>(() =>
                {
                    // The result carries no change data of its own and marks the operation as
                    // pessimistic.
                    return Promise<IBackendInventoryChanges>.Resolved(new BackendInventoryChanges(null, BackendInventoryOperationMode.Pessimistic));
                });
            }

            return promise;
        }

        public override TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
        {
            var state = base.GetBuyPossibilityState(mode);

            // Only regular-mode buys that already meet the requirements are marked as funded.
            // Other modes keep the state from the base class.
            if (state.IsSatisfiesRequirements && mode == TradeMode.Regular)
            {
                state.IsFundsCurrencyAvailable = true;
            }

			return state;
        }
    }
}
