/*
 * An identified entity with a refill configuration that reports its refill status and refills
 * itself. The refill is pessimistic unless another mode is given.
 */
using Selrolor.Zombicide.Backend.Types;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    public interface IBackendRefillable : IId
    {
        BackendRefillConfiguration RefillConfiguration { get; }
        

        BackendRefillStatus GetRefillStatus();
        IPromise<IBackendInventoryChanges> Refill(BackendInventoryOperationMode operationMode = BackendInventoryOperationMode.Pessimistic);
    }
}
