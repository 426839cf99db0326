/*
 * Formats the text view with the localized price of the product that the bound IPurchasable
 * reports in its purchase status. If Data is not purchasable or no product is attached, an empty
 * string is used.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Trading
{
    public class UIDbPurchaseCost<T> : UITextView<T>
    {
        public UIDbPurchaseCost()
        {

        }

        public override void Refresh()
        {
            if (UIText != null)
            {
                IPurchasable purchase = Data as IPurchasable;
                var product = purchase?.GetPurchaseStatus().Product;
                var price = product != null ? product.metadata.localizedPriceString : string.Empty;
                UIText.Format(price);
            }
        }
    }
}
