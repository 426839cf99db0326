using RSG;

namespace Selrolor.Jaldator.Backend.Inventories
{
    public interface IBackendInventoryService
    {
        bool IsInitialized { get; }
        IPromise Initialize(BackendInventoryInitializationState initializationState);
    }
}
