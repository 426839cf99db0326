/*
 * Shows the gacha's name, localized from its "loc_name" property. With no text component or no
 * gacha installed, the text is left as it was.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI.Gachas
{
    public class UIGachaName : UITextView<IBackendGachasCatalogItem>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                {
                    return;
                }
                UIText.Format(Data != null ? LocalizationManager.Localize(Data.Properties.GetStringSafely("loc_name")) : string.Empty);
            }
        }
    }
}
