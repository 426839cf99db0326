using System;
using Selrolor.Jaldator.Backend.Types;
using RSG;

namespace Selrolor.Jaldator.Backend.AutoSaves
{
    public interface IBackendAutoSave : IInitializable, IId
    {
        bool IsExist { get; }
        bool IsSynchronized { get; }
        Exception SynchronizationError { get; }

        byte[] ReadData();

        IPromise RemoveData();

        IPromise SaveData(byte[] data);

        IPromise Synchronize();
    }
}
