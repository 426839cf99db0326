/*
 * A dialog is an identified catalog item that owns an ordered list of messages, each pointing back
 * to it.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Dialogues
{
    public interface IBackendDialog : IBackendCatalogItem<IBackendDialoguesCatalog>, IId
    {
        IList<IBackendDialogMessage> Messages { get; }
    }
}
