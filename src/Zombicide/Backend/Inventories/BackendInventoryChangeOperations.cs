/*
 * Flag set of change kinds: Updating=1, Adding=4, Removing=8, so Adding|Removing gives 12.
 */
using System;

namespace Selrolor.Zombicide.Backend.Inventories
{
    [Flags]
    public enum BackendInventoryChangeOperations
    {
        Updating = 1 << 0,
        Adding = 1 << 2,
        Removing = 1 << 3,
    }
}
