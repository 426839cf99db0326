using System;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// State of a storage and the time its data was written (UTC).
    /// </summary>
    public struct StorageStatus
    {
        public StorageStatus(StorageState state, DateTime time)
        {
            this.State = state;
            this.Time = time;
        }

        public StorageState State;

        public DateTime Time;
    }
}
