/*
 * Flag states of a periodic reward. Pending and Delivered both include the Availiable bit.
 */
using System;
namespace Selrolor.Zombicide.Backend.Inventories.PeriodicRewards
{
    [Flags]
    public enum BackendPeriodicRewardsStatus
    {
        Undefined = 0,
        Unavailiable = 1,
        Availiable = 2,
        Pending = Availiable | 4,
        Delivered = Availiable | 8,
    }
}
