/*
 * Declares the profiles catalog as an initializable key-value storage catalog of profiles.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Profiles
{
    public interface IBackendProfilesCatalog :
        IBackendKeyValueStorageCatalog<IBackendProfile>,
        IInitializable
    {
    }
}
