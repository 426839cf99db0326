/*
 * Inventory changes produced by an upgrade, exposed as a list together with the ItemUpgrade
 * involved.
 */
using Selrolor.Playlive.Entities;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    public interface IBackendUpgradingOperation : 
        IBackendInventoryChanges, 
        IList<BackendInventoryChange>
    {
        ItemUpgrade ItemUpgrade { get; }
    }
}
