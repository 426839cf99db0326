// Stand-in for BestHTTP (Best HTTP, the HTTP client asset): a request handed on to
// System.Net.Http.HttpClient. Its callback comes back on the player's main thread, during a frame (HTTPCallbackPump).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    // response is null when no reply came (failure, timeout, abort)
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);

    public class HTTPRequest
    {
        readonly Dictionary<string, List<string>> headers = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        CancellationTokenSource cancellation;
        bool aborted;

        public HTTPRequest(Uri uri, HTTPMethods methodType)
            : this(uri, methodType, null) { }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            Timeout = HTTPManager.RequestTimeout;
            State = HTTPRequestStates.Initial;
        }

        /// <summary>
        /// In this stub isKeepAlive and disableCache are ignored, whereas BestHTTP stores them as
        /// the request's IsKeepAlive and DisableCache settings.
        /// </summary>
        public HTTPRequest(Uri uri, bool isKeepAlive, bool disableCache, OnRequestFinishedDelegate callback)
            : this(uri, HTTPMethods.Get, callback) { }

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; set; }
        public byte[] RawData { get; set; }
        public TimeSpan Timeout { get; set; }
        // the reply's data is also handed out as fragments (HTTPResponse.GetStreamedFragments)
        public bool UseStreaming { get; set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        // called on the main thread once the reply has been read
        public OnDownloadProgressDelegate OnProgress { get; set; }
        public HTTPRequestStates State { get; private set; }

        public void SetHeader(string name, string value)
        {
            headers[name] = new List<string> { value };
        }

        // the end (state, progress, callback) is delivered during a later frame
        public HTTPRequest Send()
        {
            HTTPCallbackPump.EnsureExists();
            aborted = false;
            State = HTTPRequestStates.Queued;
            // a timeout beyond what a timer can hold (SetTimeout(int.MaxValue) for uploads) means none
            cancellation = Timeout.TotalMilliseconds < int.MaxValue ? new CancellationTokenSource(Timeout) : new CancellationTokenSource();
            var token = cancellation.Token;
            HttpRequestMessage message = BuildMessage();
            Task.Run(async () =>
            {
                HTTPResponse response = null;
                var end = HTTPRequestStates.Finished;
                try
                {
                    using (message)
                    using (HttpResponseMessage reply = await HTTPManager.Client.SendAsync(message, token))
                    {
                        byte[] data = await reply.Content.ReadAsByteArrayAsync(token);
                        var replyHeaders = new Dictionary<string, List<string>>();
                        foreach (var h in reply.Headers) replyHeaders[h.Key.ToLowerInvariant()] = new List<string>(h.Value);
                        foreach (var h in reply.Content.Headers) replyHeaders[h.Key.ToLowerInvariant()] = new List<string>(h.Value);
                        response = new HTTPResponse((int)reply.StatusCode, replyHeaders, data, UseStreaming);
                    }
                }
                catch (OperationCanceledException) { end = HTTPRequestStates.TimedOut; }
                catch (Exception) { end = HTTPRequestStates.Error; }
                HTTPCallbackPump.Enqueue(() => Finish(aborted ? HTTPRequestStates.Aborted : end, aborted ? null : response));
            });
            State = HTTPRequestStates.Processing;
            return this;
        }

        public void Dispose()
        {
            if (cancellation != null) cancellation.Dispose();
            cancellation = null;
        }

        public void Abort()
        {
            if (State != HTTPRequestStates.Queued && State != HTTPRequestStates.Processing) return;
            aborted = true;
            State = HTTPRequestStates.Aborted;
            cancellation.Cancel();
        }

        void Finish(HTTPRequestStates end, HTTPResponse response)
        {
            State = end;
            if (response != null && OnProgress != null) OnProgress(this, response.Data.Length, response.Data.Length);
            if (Callback != null) Callback(this, response);
        }

        HttpRequestMessage BuildMessage()
        {
            var method = MethodType == HTTPMethods.Merge ? new HttpMethod("MERGE") : new HttpMethod(MethodType.ToString().ToUpperInvariant());
            var message = new HttpRequestMessage(method, Uri);
            if (RawData != null) message.Content = new ByteArrayContent(RawData);
            foreach (var h in headers)
            {
                if (h.Key.Equals("Host", StringComparison.OrdinalIgnoreCase)) message.Headers.Host = h.Value[0];
                else if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                {
                    if (message.Content != null) message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                else message.Headers.TryAddWithoutValidation(h.Key, h.Value);
            }
            return message;
        }
    }
}
