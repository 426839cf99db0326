/*
 * Purchase error naming a product that cannot be bought, keeping its id both in the message and in
 * the ProductId property.
 */
using System;

namespace Selrolor.Zombicide.Purchases {
    /// <summary>
    /// Request product unavailable exception.
    /// </summary>
    public class IAPProductunavailableException : IAPException {

        public IAPProductunavailableException(string productId) : base(String.Format("Product unavailable: {0}", productId)) {
            ProductId = productId;
        }

        public string ProductId { get; private set; }
    }
}
