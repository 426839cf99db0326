using System;

namespace Selrolor.Jaldator.Backend.Inventories
{
    [Flags]
    public enum BackendInventoryChangeOperations
    {
        Updating = 1 << 0,
        Adding = 1 << 2,
        Removing = 1 << 3,
    }
}
