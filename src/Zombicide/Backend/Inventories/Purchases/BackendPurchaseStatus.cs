/*
 * Snapshot from GetItemPurchaseStatus; Product is filled only for store items.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Purchases
{
    public struct BackendPurchaseStatus
    {
        public bool IsAvailable;

        public bool IsStorePurchase;

        public int PurchasesCount;

        public UnityEngine.Purchasing.Product Product;
    }
}
