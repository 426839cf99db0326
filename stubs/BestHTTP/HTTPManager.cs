// Stand-in for BestHTTP (Best HTTP, the HTTP client asset): the global settings that src sets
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

        public static TimeSpan RequestTimeout { get; set; } = TimeSpan.FromSeconds(60);

        public static HTTPProxy Proxy { get; set; }

        // made again when the proxy changes; redirects are not followed: the caller sees them
        internal static HttpClient Client
        {
            get
            {
                lock (typeof(HTTPManager))
                {
                    if (client == null || clientProxy != Proxy)
                    {
                        clientProxy = Proxy;
                        // Cookies are never sent or stored here, unlike BestHTTP, whose cookie jar
                        // is on by default.
                        var handler = new HttpClientHandler { AllowAutoRedirect = false, UseCookies = false, UseProxy = Proxy != null };
                        if (Proxy != null) handler.Proxy = new WebProxy(Proxy.Address);
                        client = new HttpClient(new StandInHostsHandler { InnerHandler = handler }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                    }
                    return client;
                }
            }
        }
    
        // hosts whose stand-ins answer in-process: requests to them never leave this machine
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
