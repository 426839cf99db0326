/*
 * Combines initialization and generic key-value storage with one operation that updates properties
 * under a key and returns a promise.
 */
using RSG;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    public interface IBackendFileStorage :
        IInitializable, IBackendKeyValueStorageGeneric
    {
        IPromise UpdateProperties(string key, object value);
    }
}
