/*
 * Sells catalog packs for their catalog price and counts how many times each label has been
 * bought. GetItemPurchaseStatus classifies a label from its catalog content: a first price entry
 * makes it buyable here, while no price plus a store_id marks it as a store item. Purchase checks
 * that status first, then in a transaction charges the price and adds the pack itself. It raises
 * the count only in the commit callback. Counts persist under the purchases metadata key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Purchases;

namespace Selrolor.Zombicide.Backend.Inventories.Purchases
{
    // A pack sold only for real money goes through the store (IAPManager), not here: refused, as in the offline build.
    public class BackendPurchaseService : BackendInventoryService, IBackendPurchaseService
    {
        #region Constants

        private const string PROPERTY_KEY_FOR_DISPOSABLE = "disposable";
        private const string CONTENT_KEY_FOR_STORE_ID = "store_id";

        #endregion

        #region Fields

        /// <summary>
        /// Maps each label to its number of committed purchases; a missing label means zero, which
        /// TryGetValue yields.
        /// </summary>
        private readonly Dictionary<string, int> purchasesCounts = new Dictionary<string, int>();

        #endregion

        #region Constructors

        public BackendPurchaseService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }

        #endregion

        #region BackendInventoryService

        public override string MetadataKey
        {
            get { return "purchases"; }
        }

        public override IDictionary<string, object> GetMetadata()
        {
            return this.purchasesCounts.ToDictionary(kv => kv.Key, kv => (object)(long)kv.Value);
        }

        protected override void ReadMetadata(IDictionary<string, object> metadata)
        {
            this.purchasesCounts.Clear();
            if (metadata != null)
            {
                foreach (KeyValuePair<string, object> kv in metadata)
                {
                    this.purchasesCounts[kv.Key] = BackendHelpers.ConvertToIntSafely(kv.Value);
                }
            }
        }

        #endregion

        #region IBackendPurchaseService

        public BackendPurchaseStatus GetItemPurchaseStatus(string label)
        {
            var result = new BackendPurchaseStatus();
            BaseResource resource = this.InventoryStorage.GetCatalogResource<BaseResource>(label);
            if (resource == null)
            {
                // Unknown label: every field stays at its default, so it is neither available nor
                // a store item.
                return result;
            }

            int purchasesCount;
            this.purchasesCounts.TryGetValue(label, out purchasesCount);
            IDictionary<string, object> content = BackendHelpers.GetContentSafely(resource);
            bool isDisposable = BackendHelpers.GetBoolSafely(resource.Properties, PROPERTY_KEY_FOR_DISPOSABLE) ?? false;

            result.PurchasesCount = purchasesCount;
            // A store item has no first price but a non-empty store_id; Product is looked up only
            // when the storage is a BackendInventory.
            result.IsStorePurchase = GetPrice(content) == null && !string.IsNullOrEmpty(BackendHelpers.GetStringSafely(content, CONTENT_KEY_FOR_STORE_ID));
            result.Product = result.IsStorePurchase && this.InventoryStorage is BackendInventory ? ((BackendInventory)this.InventoryStorage).IAP.GetProductById(BackendHelpers.GetStringSafely(content, CONTENT_KEY_FOR_STORE_ID)) : null;
            // Buyable only when it is not a store item, has a price, and is not a disposable pack
            // already bought; a disposable pack with PurchasesCount 1 is unavailable.
            result.IsAvailable = !result.IsStorePurchase && GetPrice(content) != null && !(isDisposable && purchasesCount > 0);
            return result;
        }

        public IPromise<IBackendPurchaseInventoryChanges> Purchase(string label)
        {
            // Availability is judged before the transaction starts; store items are rejected with
            // their store id.
            BackendPurchaseStatus status = this.GetItemPurchaseStatus(label);
            if (status.IsStorePurchase)
            {
                string storeId = BackendHelpers.GetStringSafely(BackendHelpers.GetContentSafely(this.InventoryStorage.GetCatalogResource<BaseResource>(label)), CONTENT_KEY_FOR_STORE_ID);
                var error = new IAPProductunavailableException(storeId);
                return Promise<IBackendPurchaseInventoryChanges>.Rejected(error);
            }
            if (!status.IsAvailable)
            {
                return Promise<IBackendPurchaseInventoryChanges>.Rejected(new InvalidOperationException(string.Format("Pack {{{0}}} is not available", label)));
            }

            var transaction = new BackendPurchaseInventoryChanges(this.InventoryStorage);
            IPromise<IBackendPurchaseInventoryChanges> promise = this.Perform<IBackendPurchaseInventoryChanges>(transaction, () =>
            {
                // The catalog is read again inside the action, and the pack label itself is added
                // as one item.
                this.AddPrice(transaction, GetPrice(BackendHelpers.GetContentSafely(this.InventoryStorage.GetCatalogResource<BaseResource>(label))), 1, true);
                this.AddItemCount(transaction, label, 1);
                this.DoOnCommit(transaction, () =>
                {
                    int purchasesCount;
                    this.purchasesCounts.TryGetValue(label, out purchasesCount);
                    this.purchasesCounts[label] = purchasesCount + 1;
                    // The count and IsPurchaseProcessed change only in the commit callback.
                    transaction.IsPurchaseProcessed = true;
                });
            });
            // Records the failure on the transaction; the original promise is still returned.
            promise.Catch(e => transaction.PurchaseError = e);
            return promise;
        }

        #endregion

        private static Price GetPrice(IDictionary<string, object> content)
        {
            // Only the first price entry (index 0) is used; callers treat a null result as having
            // no price.
            return Price.FromDictionary(BackendHelpers.GetPrice(BackendHelpers.GetPricesSafely(content), 0));
        }
    }
}
