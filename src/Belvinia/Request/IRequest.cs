namespace Belvinia.Request
{
    using System;
    using BestHTTP;

    /// <summary>
    /// An HTTP request of the SDK, made by an <see cref="IRequestFactory"/>.
    /// </summary>
    public interface IRequest
    {
        string BodyAsText { get; }

        /// <summary>The name of the request's state: Initial, Queued, Processing, Finished, Error, Aborted, TimedOut...</summary>
        string State { get; }

        string AbsoluteURL { get; }

        Uri URL { get; }

        HeaderCollection Headers { get; }

        HTTPMethods Method { get; }

        /// <summary>How many times this request was sent again before (see CommunicationModule's retries).</summary>
        uint RetryCount { get; set; }

        /// <summary>Download progress in percent.</summary>
        double Progress { get; }

        void SetTimeout(uint seconds);

        /// <summary>Sends the request; the callback gets a null response when no reply came.</summary>
        void Send(Action<IRequest, IResponse> callback = null);

        void Abort();
    }
}
