using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Inventories
{
    public interface IBackendInventoryBaseResource : IId, IBackendInventoryMetadataKey, IDictConvertable
    {
        IDictionary<string, object> Content { get; }
        IDictionary<string, object> Properties { get; }
    }
}
