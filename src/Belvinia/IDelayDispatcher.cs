using System;

namespace Belvinia
{
    /// <summary>
    /// Runs an action later, on the main thread (the retries and polls of <see cref="Services.CommunicationModule"/>).
    /// </summary>
    public interface IDelayDispatcher
    {
        void DispatchLater(float delaySeconds, Action action);
    }
}
