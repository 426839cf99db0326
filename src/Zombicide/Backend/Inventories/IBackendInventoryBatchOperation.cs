/*
 * Batch operation resource with per-key int count controls and a metadata update kept as a backup.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventoryBatchOperation : IBackendInventoryBaseResource
    {
        IDictionary<string, int> InventoryCountControl { get; }
        IMetadataUpdate MetadataBackup { get; }
    }
}
