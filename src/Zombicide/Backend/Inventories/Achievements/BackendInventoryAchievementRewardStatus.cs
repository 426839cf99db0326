/*
 * Flag set of reward states: NotEnvisaged=1, Envisaged=2 and Received=8, so Envisaged|Received
 * gives 10.
 */
using System;

namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    [Flags]
    public enum BackendInventoryAchievementRewardStatus
    {
        Undefined = 0,
        NotEnvisaged = 1 << 0,
        Envisaged = 1 << 1,
        Received = 1 << 3
    }
}
