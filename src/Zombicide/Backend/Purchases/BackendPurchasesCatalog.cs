/*
 * Builds the purchase catalog from the backend's item, IAP and promotion packages, wrapping each
 * as a BackendPurchase in a sorted list keyed by Id that the reactive base class reads through
 * GetItems. After loading, it listens to inventory property changes and re-raises those whose
 * property name matches a purchase Id, so observers of a purchase hear about inventory changes to
 * it. The ICollection view is read-only: enumeration, Contains and CopyTo read the sorted values,
 * and the mutators throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Catalogs;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Purchases
{
    public class BackendPurchasesCatalog : BackendReactiveCatalog<IBackendPurchase>, IBackendPurchasesCatalog
    {
        private readonly BackendData backendData;
        /// <summary>
        /// Keyed by purchase Id and ordered by that key; the same list backs the ICollection
        /// members below.
        /// </summary>
        private readonly SortedList<string, IBackendPurchase> items = new SortedList<string, IBackendPurchase>();

        public BackendPurchasesCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        protected override SortedList<string, IBackendPurchase> GetItems()
        {
            return this.items;
        }

        #region IInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            // Reset first so that a repeated Initialize rebuilds the list, and IsInitialized stays
            // false unless loading reaches its end.
            this.IsInitialized = false;
            this.items.Clear();
            try
            {
                // The Cast gives the three resource sequences one element type so they can be
                // concatenated, in the order item, IAP, promotion.
                IEnumerable<BaseResource> resources = this.backendData.Resources.ItemPackages.Cast<BaseResource>()
                    .Concat(this.backendData.Resources.IAPPackages)
                    .Concat(this.backendData.Resources.PromotionPackages);
                foreach (BaseResource resource in resources)
                {
                    var item = new BackendPurchase(resource, this, this.backendData);
                    // A duplicate Id makes SortedList.Add throw, and the catch below turns that
                    // into a rejected promise.
                    this.items.Add(item.Id, item);
                }
                // Removing the handler before adding it keeps a repeated Initialize from
                // subscribing twice.
                this.backendData.Inventory.PropertyChanged -= this.OnInventoryPropertyChanged;
                this.backendData.Inventory.PropertyChanged += this.OnInventoryPropertyChanged;
                this.IsInitialized = true;
                return Promise.Resolved();
            }
            catch (Exception e)
            {
                // Any failure is logged and returned as a rejected promise, and IsInitialized
                // stays false.
                Debug.LogError(string.Format("[DB][Purchases] Loading failed with Error = {0}", e));
                return Promise.Rejected(e);
            }
        }

        #endregion

        private void OnInventoryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only non-null names that are purchase Ids are forwarded; other inventory changes are
            // ignored.
            if (e != null && e.PropertyName != null && this.items.ContainsKey(e.PropertyName))
            {
                this.NotifyPropertyChanged(e.PropertyName);
            }
        }

        #region ICollection<IBackendPurchase>

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.Values.GetEnumerator();
        }

        IEnumerator<IBackendPurchase> IEnumerable<IBackendPurchase>.GetEnumerator()
        {
            return this.items.Values.GetEnumerator();
        }

        bool ICollection<IBackendPurchase>.IsReadOnly
        {
            get { return true; }
        }

        void ICollection<IBackendPurchase>.Add(IBackendPurchase item)
        {
            throw new NotSupportedException();
        }

        void ICollection<IBackendPurchase>.Clear()
        {
            throw new NotSupportedException();
        }

        bool ICollection<IBackendPurchase>.Contains(IBackendPurchase item)
        {
            // A linear search over the values by equality, not a key lookup.
            return this.items.Values.Contains(item);
        }

        void ICollection<IBackendPurchase>.CopyTo(IBackendPurchase[] array, int arrayIndex)
        {
            this.items.Values.CopyTo(array, arrayIndex);
        }

        bool ICollection<IBackendPurchase>.Remove(IBackendPurchase item)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
