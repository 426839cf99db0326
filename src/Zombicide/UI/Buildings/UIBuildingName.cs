/*
 * Shows a building's name by localizing the loc_name property of its static info; with no text
 * component or no static info the text is left unchanged.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingName : UITextView<IBackendBuildingStaticInfo>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                {
                    return;
                }

                UIText.Format(LocalizationManager.Localize(BackendHelpers.GetStringSafely(Data.Properties, "loc_name")));
            }
        }
    }
}
