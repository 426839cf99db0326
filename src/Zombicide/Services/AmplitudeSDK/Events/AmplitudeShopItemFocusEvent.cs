/*
 * Logs a shop item-focus event for a store product, deriving the item id, price and currency from
 * the product's definition and metadata. When State is first-party confirmation, it also raises
 * the persisted microtransaction counter in storage and in user properties. The purchase flags
 * compare State by its underlying enum value, so each flag is true for its own stage and any value
 * numbered above it.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide.Services.AmplitudeSDK.Events
{
    public struct AmplitudeShopItemFocusEvent
    {
        public ShopItemFocusState State;
        public UnityEngine.Purchasing.Product PurchaseProduct;
        public string TransactionId;

        public void LogEvent()
        {
            // Without a product nothing is logged and no counter changes.
            if (PurchaseProduct == null)
            {
                return;
            }

            // The store-specific id is used only when the definition id is null.
            string itemId = PurchaseProduct?.definition.id ?? PurchaseProduct?.definition.storeSpecificId;
            // The localized price is converted from decimal to double; with no metadata, the price
            // is 0 and the currency is null.
            double itemPrice = PurchaseProduct != null && PurchaseProduct.metadata != null ? decimal.ToDouble(PurchaseProduct.metadata.localizedPrice) : 0d;
            string itemCurrency = PurchaseProduct != null && PurchaseProduct.metadata != null ? PurchaseProduct.metadata.isoCurrencyCode : null;

            if (State == ShopItemFocusState.purchase_confirmed_first_party)
            {
                // The counter only moves at first-party confirmation; a missing value counts as 0,
                // so a stored 2 becomes 3.
                int count = 1 + (BackendHelpers.GetIntSafely(AmplitudeManager.Storage.Properties, "stat_eco_microtransaction_count_ltd") ?? 0);
                AmplitudeManager.Storage.UpdateProperties(new Dictionary<string, object>
                {
                    { "stat_eco_microtransaction_count_ltd", count }
                });

                AmplitudeManager.SetUserProperties(new Dictionary<string, object>
                {
                    { "stat_eco_microtransaction_count_ltd", count }
                });
            }

            // For example, State equal to purchase_confirmed_user sets item_purchase and
            // item_purchase_confirmed_user to true but the first-party flag to false. The
            // transaction price and currency repeat the item's values.
            var eventProperties = new Dictionary<string, object>
            {
                { "shop_session_id", 0 },
                { "entry_point", "training_center" },
                { "item_id", itemId },
                { "item_price", itemPrice },
                { "item_currency", itemCurrency },
                { "item_quantity", 1 },
                { "item_view", true },
                { "item_purchase", State >= ShopItemFocusState.purchase },
                { "item_purchase_confirmed_user", State >= ShopItemFocusState.purchase_confirmed_user },
                { "item_purchase_confirmed_first_party", State >= ShopItemFocusState.purchase_confirmed_first_party },
                { "transaction_first_party_id", PurchaseProduct.transactionID },
                { "transaction_price", itemPrice },
                { "transaction_currency", itemCurrency },
                { "purchases_outside_shop", true },
                { "is_default_item", false }
            };
            AmplitudeManager.LogEvent("SHOP_ITEMFOCUS", eventProperties);
        }
    }
}
