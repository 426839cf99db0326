using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Dialogues
{
    /// <summary>
    /// Catalog of the dialogues (of missions and tutorial steps) by id.
    /// </summary>
    public interface IBackendDialoguesCatalog :
        IBackendCatalog<IBackendDialog>,
        IInitializable
    {
    }
}
