/*
 * Gives the image path from the gacha's "image" property, or an empty path when no gacha is
 * installed.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Gachas;

namespace Selrolor.Zombicide.UI.Gachas
{
    public class UIGachaImage : UIResourcesImageView<IBackendGachasCatalogItem>
    {
        protected override string GetImagePath()
        {
            return Data != null
                ? Data.Properties.GetStringSafely("image")
                : string.Empty;
        }
    }
}
