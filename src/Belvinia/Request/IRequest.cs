namespace Belvinia.Request
{
    using System;
    using System.Collections.Generic;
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

        // The form fields and the file of an upload; a plain request has none.
        IDictionary<string, string> Fields { get; }

        string BinaryContentFieldName { get; }

        byte[] BinaryContent { get; }

        // In seconds.
        uint Timeout { get; }

        // In percent.
        double Progress { get; }

        void SetTimeout(uint seconds);

        // The callback gets a null response when no reply came.
        void Send(Action<IRequest, IResponse> callback = null);

        void Abort();
    }
}
