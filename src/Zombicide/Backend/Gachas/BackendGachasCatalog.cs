/*
 * Builds one catalog item for each gacha config in the backend resources, keyed by item id, and
 * connects each item's PropertyChanged to the reactive base catalog. It also answers two questions
 * for the UI: whether any gacha can be bought with funds available now, and how many UI palaroids
 * to show for a given reward count, which comes from a settings resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Catalogs;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Gachas
{
    public class BackendGachasCatalog : BackendReactiveCatalog<IBackendGachasCatalogItem>, IBackendGachasCatalog
    {
        private readonly BackendData backendData;
        private readonly SortedList<string, IBackendGachasCatalogItem> items = new SortedList<string, IBackendGachasCatalogItem>();

        public BackendGachasCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }

        protected override SortedList<string, IBackendGachasCatalogItem> GetItems()
        {
            return this.items;
        }

        public bool IsSpecialGachaAvailable
        {
            // True as soon as any one item's buy possibility reports funds available; false for an
            // empty catalog.
            get { return this.items.Values.Any(gacha => gacha.GetBuyPossibilityState().IsFundsCurrencyAvailable); }
        }

        public int UIGachaPalaroidsCount(int rewardsCount)
        {
            Setting setting = this.backendData.Resources.GetCatalogResource<Setting>(BackendDataConstants.RESOURCE_LABEL_FOR_UI_GACHA_PALAROIDS_COUNT_SETTINGS_CONFIGURATION);
            // The setting content is looked up with the reward count as a string key, so a count
            // of 10 reads the key "10". When GetIntSafely gives null, the count itself is
            // returned.
            return BackendHelpers.GetIntSafely(BackendHelpers.GetContentSafely(setting), rewardsCount.ToString()) ?? rewardsCount;
        }

        public IPromise Initialize()
        {
            // Clearing first lets Initialize run again and rebuild the items from the current
            // resources.
            this.items.Clear();
            try
            {
                foreach (GachaConfig resource in this.backendData.Resources.GachaConfigs)
                {
                    var item = new BackendGachasCatalogItem(resource, this, this.backendData);
                    item.PropertyChanged += this.OnItemPropertyChanged;
                    // A duplicate id throws here and is caught below. The promise is rejected, and
                    // the items added so far stay in the list.
                    this.items.Add(item.Id, item);
                }
                return Promise.Resolved();
            }
            catch (Exception e)
            {
                Debug.LogError(string.Format("[DB][Gachas] Loading failed with Error = {0}", e));
                return Promise.Rejected(e);
            }
        }
    }
}
