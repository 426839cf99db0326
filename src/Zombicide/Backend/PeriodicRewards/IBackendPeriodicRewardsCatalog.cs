/*
 * Initializable catalog of periodic rewards that can also return the reward currently in effect.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.PeriodicRewards
{
    public interface IBackendPeriodicRewardsCatalog : 
        IBackendCatalogGeneric<IBackendPeriodicReward>, 
        IInitializable
    {
        IBackendPeriodicReward GetCurrentPeriodicReward(); 
    }
}
