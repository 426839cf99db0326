/*
 * A catalog of IBackendDialog items that also implements IInitializable.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Dialogues
{
    public interface IBackendDialoguesCatalog :
        IBackendCatalog<IBackendDialog>,
        IInitializable
    {
    }
}
