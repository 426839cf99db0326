/*
 * Pairs a storage state with a time in a plain value type with mutable public fields.
 */
using System;

namespace Selrolor.Zombicide.Backend
{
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
