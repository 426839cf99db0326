using System.Collections.Generic;
using Selrolor.Jaldator.Backend.Catalogs;
using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Dialogues
{
    public interface IBackendDialog : IBackendCatalogItem<IBackendDialoguesCatalog>, IId
    {
        IList<IBackendDialogMessage> Messages { get; }
    }
}
