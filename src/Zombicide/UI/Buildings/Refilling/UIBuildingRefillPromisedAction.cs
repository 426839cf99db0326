/*
 * Starts an optimistic refill of a building and hands back an untyped promise that resolves once
 * the refill resolves, without exposing the inventory changes.
 */
using RSG;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.UI.DB.Inventories.Refilling;

namespace Selrolor.Zombicide.UI.Buildings.Refilling
{
    public class UIBuildingRefillPromisedAction : UIDbRefillPromisedAction<IBackendBuilding>
    {
        protected override IPromise GetPromise()
        {
            IPromise promise = null;
            IPromise<IBackendInventoryChanges> promiseRefillBuilding = Data?.Refill(BackendInventoryOperationMode.Optimistic);
            if (promiseRefillBuilding != null)
            {
                // The inventory changes are dropped so the result fits the untyped promise; with
                // no building, null is returned instead.
                promise = promiseRefillBuilding.Then(r => Promise.Resolved());
            }

            return promise;
        }
        
        protected override bool IsBlockingAction()
        {
            return false;
        }
    }
}
