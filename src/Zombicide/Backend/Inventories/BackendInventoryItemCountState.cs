/*
 * Flag set that selects which count layers a query reads: committed counts plus pessimistic and
 * optimistic uncommitted changes, each split into decrease and increase bits.
 */
using System;

namespace Selrolor.Zombicide.Backend.Inventories
{
    [Flags]
    public enum BackendInventoryItemCountState
    {
        Undefined = 0,
        Commited = 1 << 0,
        
        PessimisticOnlyDec = 1 << 1,
        PessimisticOnlyInc = 1 << 2,
        Pessimistic = PessimisticOnlyDec | PessimisticOnlyInc,
        
        OptimisticOnlyDec = 1 << 3,
        OptimisticOnlyInc = 1 << 4,
        Optimistic = OptimisticOnlyDec | OptimisticOnlyInc,
        
        /// <summary>
        /// Commited|Optimistic = 1|8|16 = 25; this is the default state for the inventory count
        /// queries.
        /// </summary>
        User = Commited | Optimistic,
        
        UncommittedOnlyDec = PessimisticOnlyDec | OptimisticOnlyDec,
        UncommittedOnlyInc = PessimisticOnlyInc | OptimisticOnlyInc,
        Uncommitted = Pessimistic | Optimistic,


        /// <summary>
        /// Commited|Uncommitted = 1|30 = 31, which covers every defined bit.
        /// </summary>
        All = Commited | Uncommitted,
    }
}
