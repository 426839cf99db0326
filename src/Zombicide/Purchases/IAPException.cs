/*
 * Base exception for in-app purchase errors, forwarding the three standard Exception constructors
 * to the base class.
 */
using System;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Purchases {
    public class IAPException : Exception {

        public IAPException() {
        }

        public IAPException(string message) : base(message) {
        }

        public IAPException(string message, Exception innerException) : base(message, innerException) {
        }
    }
}
