/*
 * Inventory sub-service that reports readiness and initializes asynchronously from an
 * initialization state.
 */
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventoryService
    {
        bool IsInitialized { get; }
        IPromise Initialize(BackendInventoryInitializationState initializationState);
    }
}
