/*
 * Store error raised when there is no internet connection, carrying a fixed message.
 */
using System;

namespace Selrolor.Zombicide.Purchases {
    public class NetworkUnreachableException : IAPException {

        public NetworkUnreachableException()
            : base("Store is not reachable: no internet connection") {
        }
    }
}
