// Stand-in for BestHTTP (Best HTTP, the HTTP client asset), written for this project: the global settings that src sets
// (the default timeout and the proxy) and the System.Net.Http.HttpClient the requests are handed on to.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    public static class HTTPManager
    {
        static HttpClient client;
        static HTTPProxy clientProxy;

        /// <summary>The timeout of a request that sets none.</summary>
        public static TimeSpan RequestTimeout { get; set; } = TimeSpan.FromSeconds(60);

        /// <summary>The proxy every request goes through (none: straight to the server).</summary>
        public static HTTPProxy Proxy { get; set; }

        /// <summary>The shared client, made again when the proxy changes. Redirects are not followed: the caller sees them.</summary>
        internal static HttpClient Client
        {
            get
            {
                lock (typeof(HTTPManager))
                {
                    if (client == null || clientProxy != Proxy)
                    {
                        clientProxy = Proxy;
                        var handler = new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false, UseProxy = Proxy != null };
                        if (Proxy != null) handler.Proxy = new WebProxy(Proxy.Address);
                        client = new HttpClient(new StandInHostsHandler { InnerHandler = handler }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                    }
                    return client;
                }
            }
        }
    
        /// <summary>Outside services whose stand-ins answer in-process: requests to these hosts never leave this machine.</summary>
        static readonly Dictionary<string, Func<HttpRequestMessage, HttpResponseMessage>> StandInHosts = new Dictionary<string, Func<HttpRequestMessage, HttpResponseMessage>>(StringComparer.OrdinalIgnoreCase)
        {
            { "onesignal.com", OneSignalPush.StandIn.OneSignalStandIn.AnswerRestApi },
        };

        sealed class StandInHostsHandler : DelegatingHandler
        {
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Func<HttpRequestMessage, HttpResponseMessage> answer;
                return StandInHosts.TryGetValue(request.RequestUri.Host, out answer) ? Task.FromResult(answer(request)) : base.SendAsync(request, cancellationToken);
            }
        }
    }
}
