/*
 * Reads a purchase status by label and starts a purchase that resolves to its inventory changes.
 */
using RSG;
namespace Selrolor.Zombicide.Backend.Inventories.Purchases
{
    public interface IBackendPurchaseService : 
        IBackendInventoryService
    {
        BackendPurchaseStatus GetItemPurchaseStatus(string label);

        IPromise<IBackendPurchaseInventoryChanges> Purchase(string label);
    }
}
