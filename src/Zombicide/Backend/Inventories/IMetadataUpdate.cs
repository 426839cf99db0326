/*
 * Pending metadata edit set that converts to a dictionary: updated keys map to object values,
 * removed keys are kept in a list, and edits can be queried by key.
 */
using System.Collections.Generic;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IMetadataUpdate : IDictConvertable
    {
        bool IsEmpty { get; }
        List<string> RemovedMetadata { get; }
        Dictionary<string, object> UpdatedMetadata { get; }

        void AddInsert(string key, object value);
        void AddUpdate(string key, object value);
        void AddRemove(string key);
        bool ContainsKey(string key);
    }
}
