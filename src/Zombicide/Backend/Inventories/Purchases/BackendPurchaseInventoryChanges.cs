/*
 * Purchase transaction that also carries its outcome for whoever holds it: BackendPurchaseService
 * sets IsPurchaseProcessed in its commit callback and PurchaseError when the promise is rejected.
 */
using System;
using Selrolor.Playlive.Entities;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Backend.Inventories.Purchases
{
    public class BackendPurchaseInventoryChanges : BackendInventoryChanges, IBackendPurchaseInventoryChanges
    {
        public BackendPurchaseInventoryChanges(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }

        public IIAPFulfillable IAPValidation { get; set; }

        public bool IsPurchaseProcessed { get; set; }

        public Exception PurchaseError { get; set; }

        public Product PurchaseProduct { get; set; }
    }
}
