/*
 * Contract for one identified auto-save slot that holds raw bytes and saves, removes and
 * synchronizes them asynchronously.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using RSG;

namespace Selrolor.Zombicide.Backend.AutoSaves
{
    public interface IBackendAutoSave : IInitializable, IId
    {
        bool IsExist { get; }
        bool IsSynchronized { get; }
        Exception SynchronizationError { get; }

        /// <summary>
        /// Returns synchronously, unlike the promise-based writes below.
        /// </summary>
        byte[] ReadData();

        IPromise RemoveData();

        IPromise SaveData(byte[] data);

        IPromise Synchronize();
    }
}
