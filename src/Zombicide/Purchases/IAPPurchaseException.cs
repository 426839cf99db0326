/*
 * Purchase failure error that embeds the store's PurchaseFailureReason in its message and keeps it
 * as the typed FailureReason property.
 */
using System;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Purchases {
    public class IAPPurchaseException : IAPException {

        public IAPPurchaseException(PurchaseFailureReason failureReason)
            : base(String.Format("Purchase failed with reason: {0}", failureReason)) {

            FailureReason = failureReason;
        }

        public PurchaseFailureReason FailureReason { get; private set; }
    }
}
