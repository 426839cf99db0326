/*
 * Supplies the image path for a building's profile picture from the profile_image property, or an
 * empty path without static info.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingProfileImage : UIResourcesImageView<IBackendBuildingStaticInfo>
    {
        protected override string GetImagePath()
        {
            return Data != null ? BackendHelpers.GetStringSafely(Data.Properties, "profile_image") : string.Empty;
        }
    }
}
