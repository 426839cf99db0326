/*
 * Shows a building's localized description in a text view; with no text component or no static
 * info the text is left unchanged.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingDescription : UITextView<IBackendBuildingStaticInfo>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                {
                    return;
                }

                UIText.Format(LocalizationManager.Localize(Data.Description));
            }
        }
    }
}
