using RSG;
using System;

namespace Selrolor.Zombicide.Backend.Times
{
    // No server in the offline build: the time is the device's UTC time.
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
