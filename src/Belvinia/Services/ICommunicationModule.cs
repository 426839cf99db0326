using System;
using Belvinia.Request;
using BestHTTP;

namespace Belvinia.Services
{
    /// <summary>
    /// The communication protocol with the server (see <see cref="CommunicationModule"/>): standard headers, retries when no
    /// reply comes or the server is busy, error decoding and session renewal.
    /// </summary>
    public interface ICommunicationModule
    {
        /// <summary>
        /// Runs the delayed retries and polls.
        /// </summary>
        IDelayDispatcher DelayDispatcher { get; set; }

        /// <summary>
        /// Sends a request to the server (a path relative to the server URL unless isFullURL is set).
        /// </summary>
        IRequest PerformRequest(string uri,
            HTTPMethods method = HTTPMethods.Get, Action<IRequest, IResponse> callback = null,
            Action<Exception> errorCallback = null, HeaderCollection customHeaders = null, string body = null, bool isFullURL = false,
            bool includeStandardHeaders = true, bool useErrorCallbackOnError = true);
    }
}
