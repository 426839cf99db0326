using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Profiles
{
    /// <summary>
    /// Catalog of the player's profiles by label ("main_profile").
    /// </summary>
    public interface IBackendProfilesCatalog :
        IBackendKeyValueStorageCatalog<IBackendProfile>,
        IInitializable
    {
    }
}
