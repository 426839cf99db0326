// Stand-in for BestHTTP (Best HTTP, the HTTP client asset): a proxy address for HTTPManager.Proxy.
using System;

namespace BestHTTP
{
    public class HTTPProxy
    {
        public HTTPProxy(Uri address) { Address = address; }

        public Uri Address { get; private set; }
    }
}
