/*
 * Flag set of count kinds; Undefined is 0 and All = 1|2|4|8 = 15.
 */
using System;

namespace Selrolor.Zombicide.Backend.Inventories
{
    [Flags]
    public enum BackendInventoryItemCountType
    {
        Undefined,
        Free = 1 << 0,
        Blocked = 1 << 1,
        Upgraded = 1 << 2,
        Promised = 1 << 3,
        All = Free | Blocked | Upgraded | Promised
    }
}
