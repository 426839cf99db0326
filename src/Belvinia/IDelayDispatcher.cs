using System;

namespace Belvinia
{
    // Runs on the main thread (CommunicationModule's retries and polls).
    public interface IDelayDispatcher
    {
        void DispatchLater(float delaySeconds, Action action);
    }
}
