/*
 * Shows the localized name of the bound purchase, read from its loc_name property. It shows empty
 * text when no purchase is bound or no name results.
 */
namespace Selrolor.Zombicide.UI.Purchases
{
    public class UIPurchaseName : UITextView<Backend.Purchases.IBackendPurchase>
    {
        public override void Refresh()
        {
            if(UIText == null)
            {
                return;
            }

            var name = Data == null ? null : Zombicide.Localization.LocalizationManager.Localize(Backend.BackendHelpers.GetStringSafely(Data.Properties, "loc_name"));

            UIText.Format(name ?? string.Empty);
        }
    }
}
