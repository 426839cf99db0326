/*
 * Shows the localized name of the bound rarity, read from its loc_name property. With no text
 * component or no rarity, the text is left unchanged.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI
{
    public class UIRarityName : UITextView<IRarity>
    {
        #region Implementation of UIView

        public override void Refresh()
        {
            if (null == UIText)
            {
                return;
            }
            if (Data == null)
            {
                return;
            }
            UIText.Format(LocalizationManager.Localize(Backend.BackendHelpers.GetStringSafely(Data.Properties, "loc_name")));
        }

        #endregion
    }
}
