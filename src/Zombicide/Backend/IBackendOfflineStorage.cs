/*
 * Declares a key-value storage that must be initialized and synchronized. It exposes the outcome
 * of synchronization as a flags state, a bool and an exception.
 */
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// Both outcome values carry the Performed bit: Failed is 2|1 = 3 and Succeeded is 4|1 = 5, so
    /// testing for Performed is true in either case.
    /// </summary>
    [Flags]
    public enum BackendOfflineStorageState
    {
        Undefined = 0,
        Performed = 1,
        Failed = 1 << 1 | Performed,
        Succeeded = 1 << 2 | Performed,
    }
    
    public interface IBackendOfflineStorage : 
        IInitializable, IBackendKeyValueStorageGeneric
    {
        BackendOfflineStorageState SynchronizationState { get; }
        
        bool IsSynchronized { get; }
        Exception SynchronizationError { get; }
        
        /// <summary>
        /// Settable, unlike the other synchronization members.
        /// </summary>
        bool WaitForSynchronization { get; set; }
        
        IPromise Synchronize();
    }
}
