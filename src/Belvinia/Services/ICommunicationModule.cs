/*
 * Requests go through PerformRequest, whose flags choose a full or relative URL, standard headers
 * and use of the error callback. DelayDispatcher schedules delayed work such as PlayliveService's
 * polling.
 */
using System;
using Belvinia.Request;
using BestHTTP;

namespace Belvinia.Services
{
    public interface ICommunicationModule
    {
        IDelayDispatcher DelayDispatcher { get; set; }

        IRequest PerformRequest(string uri,
            HTTPMethods method = HTTPMethods.Get, Action<IRequest, IResponse> callback = null,
            Action<Exception> errorCallback = null, HeaderCollection customHeaders = null, string body = null, bool isFullURL = false,
            bool includeStandardHeaders = true, bool useErrorCallbackOnError = true);
    }
}
