/*
 * Builds the currency catalog by wrapping each currency resource as a BackendCurrency, keyed and
 * sorted by id. Initialize first checks the data, then the currency resources, then the inventory.
 * Each check runs only if the earlier ones passed, and the first failure becomes a rejected
 * promise. Item changes are re-raised with the changed currency's id as the property name.
 * IsInitialized becomes true only once loading has succeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RSG;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Currencies
{
    public class BackendCurrenciesCatalog : BackendCatalogGeneric<ICurrency>, IBackendCurrenciesCatalog
    {
        private readonly BackendData backendData;
        private readonly SortedList<string, ICurrency> items = new SortedList<string, ICurrency>();

        public BackendCurrenciesCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        protected override SortedList<string, ICurrency> GetItems()
        {
            return this.items;
        }

        #region IInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            IPromise promise = null;

            this.IsInitialized = false;
            this.items.Clear();

            if (promise == null && this.backendData == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }

            // The earlier guard ensures backendData is non-null here. A missing Resources or
            // Currencies list fails the same way.
            if (promise == null && (this.backendData.Resources == null || this.backendData.Resources.Currencies == null))
            {
                promise = Promise.Rejected(new InvalidOperationException("Resources service is not defined"));
            }

            // Loading fails when Inventory is missing, even if the currency resources exist.
            if (promise == null && this.backendData.Inventory == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("Inventory is not defined"));
            }

            if (promise == null)
            {
                try
                {
                    foreach (Currency resource in this.backendData.Resources.Currencies)
                    {
                        var item = new BackendCurrency(resource, this.backendData);
                        item.PropertyChanged += this.OnItemPropertyChanged;
                        // A duplicate id makes Add throw, which rejects the load. Items added
                        // before it stay in the list.
                        this.items.Add(item.Id, item);
                    }
                    promise = Promise.Resolved();
                }
                catch (Exception e)
                {
                    promise = Promise.Rejected(e);
                }
            }

            // Failures are logged here, but the original promise is returned, so callers still
            // receive the rejection.
            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Currencies] Loading of {0} failed with Error = {1}", this, e));
            });

            return promise;
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(BackendId.GetObjectId(sender)));
            }
        }

        #endregion

        public override string ToString()
        {
            // Prints the resources service, which identifies this catalog in the failure log.
            return this.backendData != null && this.backendData.Resources != null ? this.backendData.Resources.ToString() : "{}";
        }
    }
}
