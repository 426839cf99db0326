/*
 * Purchasing initialization error that carries the store's InitializationFailureReason both in its
 * message and as a typed FailureReason property that callers can switch on.
 */
using System;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Purchases {
    public class IAPInitializationException : IAPException {

        public IAPInitializationException(InitializationFailureReason failureReason)
            : base(String.Format("Initialization failed with reason: {0}", failureReason)) {

            FailureReason = failureReason;
        }

        public InitializationFailureReason FailureReason { get; private set; }
    }
}
