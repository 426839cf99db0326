/*
 * Holds a non-unique Inventory and a raw metadata dictionary together as plain fields with no
 * behavior.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories
{

    public class BackendInventoryInitializationState
    {
        public Inventory                NonUniqueInventory;
        public IDictionary<string, object>  Metadata;
    }

}
