/*
 * Disposable, trackably initialized catalog of base resources. Besides the generic catalog
 * lookups, it exposes each resource kind as its own typed list.
 */
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Playlive.Entities;
using RSG;
using System;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Resources
{
    public interface IBackendResourcesCatalog : 
        IBackendCatalogGeneric<BaseResource>, 
        IDisposable,
        ITrackableInitializable
    {
        IList<Achievement> Achievements { get; }
        IList<Currency> Currencies { get; }
        IList<CustomResource> CustomResource { get; }
        IList<FileHandler> FileHandles { get; }
        IList<GachaConfig> GachaConfigs { get; }
        IList<IAPPackage> IAPPackages { get; }
        IList<ItemPackage> ItemPackages { get; }
        IList<Item> Items { get; }
        /// <summary>
        /// LeaguesConfig is a single object, while every other member declared here is a list.
        /// </summary>
        LeaguesConfiguration LeaguesConfig { get; }
        IList<PeriodicRewardConfiguration> PeriodicRewardConfigs { get; }
        IList<PromotionPackage> PromotionPackages { get; }
        IList<Setting> Settings { get; }
    }
}
