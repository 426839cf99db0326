using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// A key-value storage known by a label (a profile is "main_profile") besides its id.
    /// </summary>
    public interface IBackendKeyValueStorageGenericLabeled :
        IBackendKeyValueStorageGeneric, ILabel
    {
    }
}
