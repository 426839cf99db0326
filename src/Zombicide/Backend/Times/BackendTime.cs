using RSG;
using System;

namespace Selrolor.Zombicide.Backend.Times
{
    /// <summary>
    /// The backend's clock. The offline (NoPlaylive) build has no server to take the time from: its time is the
    /// device's UTC time.
    /// </summary>
    public class BackendTime : IBackendTime
    {
        public bool IsInitialized { get; private set; }

        public DateTime Now
        {
            get { return BackendNoPlaylive.Now; }
        }

        public IPromise Initialize()
        {
            this.IsInitialized = true;
            return Promise.Resolved();
        }

        public override string ToString()
        {
            return string.Format("{{{0}}}", this.Now.ToString(BackendHelpers.TIMESTAMP_FORMAT));
        }
    }
}
