/*
 * Holds periodic rewards keyed by id in a sorted list, which Initialize rebuilds from the
 * configured resources. GetCurrentPeriodicReward then picks the one with the lowest Order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Catalogs;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.PeriodicRewards
{
    public class BackendPeriodicRewardsCatalog : BackendCatalogGeneric<IBackendPeriodicReward>, IBackendPeriodicRewardsCatalog
    {
        private readonly BackendData backendData;
        private readonly SortedList<string, IBackendPeriodicReward> items = new SortedList<string, IBackendPeriodicReward>();

        public BackendPeriodicRewardsCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        protected override SortedList<string, IBackendPeriodicReward> GetItems()
        {
            return this.items;
        }

        public IBackendPeriodicReward GetCurrentPeriodicReward()
        {
            // Ties keep the id order of the sorted list, because OrderBy is stable, and an empty
            // catalog yields null.
            return this.items.Values.OrderBy(item => item.Order).FirstOrDefault();
        }

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            this.IsInitialized = false;
            // The list is cleared first, so initializing again does not duplicate entries. A
            // failure partway through leaves behind the entries added up to that point.
            this.items.Clear();
            try
            {
                foreach (PeriodicRewardConfiguration resource in this.backendData.Resources.PeriodicRewardConfigs)
                {
                    var item = new BackendPeriodicReward(resource, this.backendData);
                    // A duplicate id makes Add throw, which lands in the catch and rejects the
                    // promise.
                    this.items.Add(item.Id, item);
                }
                this.IsInitialized = true;
                return Promise.Resolved();
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("[DB][PeriodicRewards] Loading failed with Error = {0}", e));
                return Promise.Rejected(e);
            }
        }
    }
}
