/*
 * Common base for inventory resources: an id, a metadata key, dictionary conversion, and two
 * string-keyed object maps for content and properties.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventoryBaseResource : IId, IBackendInventoryMetadataKey, IDictConvertable
    {
        IDictionary<string, object> Content { get; }
        IDictionary<string, object> Properties { get; }
    }
}
