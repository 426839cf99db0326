/*
 * Writes the store's localized price of a characters bundle into the text view. The product is
 * looked up by the bundle's IapId in the backend manager's IAP data. If Data is not a bundle, the
 * backend chain is not ready, or no product matches, the text is formatted with an empty string
 * instead.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.DB.Trading
{
    public class UIDbBundlePurchaseCost<T> : UITextView<T>
    {
        public UIDbBundlePurchaseCost()
        {

        }

        public override void Refresh()
        {
            if (UIText != null)
            {
                UIText.Format(GetPriceString());
            }
        }

        string GetPriceString()
        {
            ICharactersBundle charactersBundle = Data as ICharactersBundle;
            if(charactersBundle == null || Singleton<BackendManager>.Instance == null || Singleton<BackendManager>.Instance.Data == null || Singleton<BackendManager>.Instance.Data.IAP == null)
            {
                return string.Empty;
            }

            UnityEngine.Purchasing.Product product = Singleton<BackendManager>.Instance.Data.IAP.GetProductById(charactersBundle.IapId);

            if(product == null)
            {
                return string.Empty;
            }

            // Unity IAP metadata holds the price already formatted for the player's store.
            return product.metadata.localizedPriceString;
        }
    }
}
