/*
 * Inventory changes produced by a purchase. They are a list of changes, together with the IAP
 * validation, a processed flag, an error and the Unity IAP product.
 */
using Selrolor.Playlive.Entities;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Backend.Inventories.Purchases
{
    public interface IBackendPurchaseInventoryChanges : 
        IBackendInventoryChanges, 
        IList<BackendInventoryChange>
    {
        IIAPFulfillable IAPValidation { get; }
        bool IsPurchaseProcessed { get; }
        Exception PurchaseError { get; }
        Product PurchaseProduct { get; }
    }
}
