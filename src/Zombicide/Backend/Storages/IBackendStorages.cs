/*
 * Initializable holder of two key-value storages, one local and one remote.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Storages
{
    public interface IBackendStorages : 
        IInitializable
    {
        IBackendKeyValueStorageGeneric LocalStorage { get; }
        IBackendKeyValueStorageGeneric RemoteStorage { get; }
    }
}
