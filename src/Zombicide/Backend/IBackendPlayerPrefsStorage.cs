/*
 * Declares an initializable key-value storage tied to a PlayerPrefs key, with a read-only
 * auto-save flag.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    public interface IBackendPlayerPrefsStorage : 
        IInitializable, IBackendKeyValueStorageGeneric
    {
        bool AutoSavePlayerPrefs { get; }
        string PlayerPrefsKey { get; }
    }
}
