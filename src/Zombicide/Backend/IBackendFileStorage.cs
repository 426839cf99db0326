using RSG;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// A key-value storage kept in a file of the device.
    /// </summary>
    public interface IBackendFileStorage :
        IInitializable, IBackendKeyValueStorageGeneric
    {
        /// <summary>
        /// Sets one property (a null value removes it) and writes the file.
        /// </summary>
        IPromise UpdateProperties(string key, object value);
    }
}
