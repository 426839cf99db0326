namespace Selrolor.Zombicide.Backend.Inventories.Purchases
{
    /// <summary>
    /// Status of an item of the catalog for the purchase service.
    /// </summary>
    public struct BackendPurchaseStatus
    {
        /// <summary>
        /// The item can be purchased now.
        /// </summary>
        public bool IsAvailable;

        /// <summary>
        /// The item is paid with real money through the store.
        /// </summary>
        public bool IsStorePurchase;

        /// <summary>
        /// Times the item was purchased.
        /// </summary>
        public int PurchasesCount;

        /// <summary>
        /// The store's product of an item paid with real money (null when the store does not offer it).
        /// </summary>
        public UnityEngine.Purchasing.Product Product;
    }
}
