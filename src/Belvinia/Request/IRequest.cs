namespace Belvinia.Request
{
    using System;
    using BestHTTP;

    public interface IRequest
    {
        string BodyAsText { get; }

        // Initial, Queued, Processing, Finished, Error, Aborted, TimedOut...
        string State { get; }

        string AbsoluteURL { get; }

        Uri URL { get; }

        HeaderCollection Headers { get; }

        HTTPMethods Method { get; }

        uint RetryCount { get; set; }

        // In percent.
        double Progress { get; }

        void SetTimeout(uint seconds);

        // The callback gets a null response when no reply came.
        void Send(Action<IRequest, IResponse> callback = null);

        void Abort();
    }
}
