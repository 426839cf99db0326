/*
 * Builds an in-memory resource catalog from entity text assets bundled under a Unity Resources
 * path. Initialize clears earlier state and then runs a coroutine that deserializes each asset
 * into dictionaries. Missing id and metadata fields are filled in, and each entry goes by its
 * resource_type to a typed factory whose result is collected in a typed list. Those lists are
 * pushed into a ResourcesInitializer by reflection, and its collections are then copied into a
 * label-keyed sorted list that the generic base catalog reads through GetItems. The returned
 * promise resolves once this finishes; any failure clears everything through Dispose and rejects
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using Selrolor.Playlive;
using Selrolor.Playlive.EntityFactories;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.Services;
using Selrolor.Resources;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Services.PlayliveSDK;

using RSG;

using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Selrolor.Zombicide.Backend.Resources
{
    /// <summary>
    /// Keeps typed lists per resource kind plus one label-keyed lookup, and rebuilds both on every
    /// Initialize call.
    /// </summary>
    public class BackendResourcesCatalog : BackendCatalogGeneric<BaseResource>, IBackendResourcesCatalog
    {
        private const uint CUSTOM_RESOURCES_REQUEST_LIMIT = 1024;
        private static readonly string[] CUSTOM_RESOURCES_REQUEST_EXCLUDED_TYPES = new[]
        {
            "Achievement",
            "Currency",
            "File",
            "GachaConfig",
            "IAPPackage",
            "ItemPackage",
            "Item",
            "LeaguesConfiguration",
            "PeriodicRewardSettings",
            "PromotionPackage",
            "Setting"
        };

        private readonly ResourcesInitializer resourcesInitializer;

        /// <summary>
        /// Keyed by resource label. The first resource with a given label wins; later duplicates
        /// are logged and skipped by AddResources.
        /// </summary>
        private readonly SortedList<string, BaseResource> items = new SortedList<string, BaseResource>();

        private readonly ITextProtocolSerializer fileProtocolSerializer;

        // Entity Factories
        private readonly IEntityFactory<Achievement> achievementFactory;
        private readonly IEntityFactory<Currency> currencyFactory;
        private readonly IEntityFactory<FileHandler> fileHandlerFactory;
        private readonly IEntityFactory<IAPPackage> iapPackageFactory;
        private readonly IEntityFactory<Item> itemFactory;
        private readonly IEntityFactory<ItemPackage> itemPackageFactory;
        private readonly IEntityFactory<Setting> settingFactory;
        private readonly IEntityFactory<GachaConfig> gachaConfigFactory;
        private readonly IEntityFactory<PromotionPackage> promotionPackageFactory;
        private readonly IEntityFactory<PeriodicRewardConfiguration> periodicRewardConfigFactory;
        private readonly IEntityFactory<LeaguesConfiguration> leaguesConfigFactory;
        private readonly IEntityFactory<CustomResource> customResourceFactory;

        /// <summary>
        /// Default metadata fields merged into each deserialized entry that lacks them; keys
        /// already present in the entry are never overwritten.
        /// </summary>
        private readonly List<KeyValuePair<string, object>> entityExtension;

        public BackendResourcesCatalog(ResourcesInitializer resourcesInitializer = null)
        {
            // When no initializer is injected, one is built from the global Registry services. The
            // catalog later writes its loaded lists into this instance and reads the results back
            // from it.
            this.resourcesInitializer = resourcesInitializer
                ?? new ResourcesInitializer(Registry.FileResourceRequestFactory,
                                            Registry.ExternalDownloadRequestFactory,
                                            Registry.ProtocolSerializer,
                                            Registry.PlatformURL.Scheme,
                                            Registry.FileStore);

            fileProtocolSerializer = Registry.ProtocolSerializer;

            achievementFactory = new AchievementFactory();
            currencyFactory = new ItemFactory<Currency>();
            fileHandlerFactory = new FileHandlerFactory(Registry.PlatformURL.Scheme);
            iapPackageFactory = new IAPPackageFactory();
            itemFactory = new ItemFactory<Item>();
            itemPackageFactory = new ItemPackageFactory();
            settingFactory = new SettingFactory();
            gachaConfigFactory = new GachaConfigFactory();
            promotionPackageFactory = new PromotionPackageFactory();
            periodicRewardConfigFactory = new PeriodicRewardConfigurationFactory();
            leaguesConfigFactory = new LeaguesConfigurationFactory();
            customResourceFactory = new CustomResourceFactory();

            // The application id fills both the creator and the application fields. Entries
            // default to public, with an empty description and a fixed creation time.
            entityExtension = new List<KeyValuePair<string, object>>
            {
                new KeyValuePair<string, object>("creation_time", "2018-01-01T00:00:00Z"),
                new KeyValuePair<string, object>("created_by", Registry.ApplicationId),
                new KeyValuePair<string, object>("application_id", Registry.ApplicationId),
                new KeyValuePair<string, object>("description", string.Empty),
                new KeyValuePair<string, object>("is_public", true)
            };
        }

        public IList<Achievement> Achievements { get; private set; }
        public IList<Currency> Currencies { get; private set; }
        public IList<CustomResource> CustomResource { get; private set; }
        public IList<FileHandler> FileHandles { get; private set; }
        public IList<GachaConfig> GachaConfigs { get; private set; }
        public IList<IAPPackage> IAPPackages { get; private set; }
        public IList<ItemPackage> ItemPackages { get; private set; }
        public IList<Item> Items { get; private set; }
        /// <summary>
        /// Held as a single value rather than a list, so each LeaguesConfiguration entry replaces
        /// the previous one and the last one read wins.
        /// </summary>
        public LeaguesConfiguration LeaguesConfig { get; private set; }
        public IList<PeriodicRewardConfiguration> PeriodicRewardConfigs { get; private set; }
        public IList<PromotionPackage> PromotionPackages { get; private set; }
        public IList<Setting> Settings { get; private set; }

        /// <summary>
        /// Hands the label-keyed collection to the generic base catalog, which performs its lookups
        /// on it.
        /// </summary>
        protected override SortedList<string, BaseResource> GetItems()
        {
            return items;
        }

        /// <summary>
        /// Resets progress, the initialized flag, the lookup and the typed collections to null.
        /// Initialize calls this first, and the coroutine calls it again on failure.
        /// </summary>
        public void Dispose()
        {
            InitializationProgress = 0.0f;
            IsInitialized = false;

            items.Clear();

            Achievements = null;
            Currencies = null;
            CustomResource = null;
            FileHandles = null;
            GachaConfigs = null;
            IAPPackages = null;
            ItemPackages = null;
            Items = null;
            LeaguesConfig = null;
            PeriodicRewardConfigs = null;
            PromotionPackages = null;
            Settings = null;
        }

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Starts the load on the backend coroutine runner and returns at once. IsInitialized
        /// becomes true only in the success callback, and a failure is logged here as well as
        /// passed to the caller through the rejected promise.
        /// </summary>
        public IPromise Initialize()
        {
            IPromise promise = null;

            // Clears state from any earlier load so that repeated calls start from an empty
            // catalog.
            Dispose();

            // A concrete RSG promise is created so the coroutine can resolve or reject it; callers
            // receive it through the IPromise interface.
            var p = new global::RSG.Promise();
            BackendCoroutines.StartCoroutine(InitializeCoroutine(p));

            promise = p;
            promise.Then(() =>
            {
                IsInitialized = true;
            }, (e) =>
            {
                Debug.LogError(string.Format("[DB][Resources] Initializing of {0} failed with Error = {1}", this, e));
            });

            return promise;
        }

        /// <summary>
        /// Adds one resource under its label. A null resource is ignored, and a label already
        /// present is logged and skipped.
        /// </summary>
        private void AddResources<T>(T resource) where T : BaseResource
        {
            if (resource == null)
                return;

            if (items.ContainsKey(resource.Label))
            {
                Debug.LogWarning(string.Format("[DB][Resources] Added resource already present in resources collection of {0}. Resource {{{1}}} will be skiped", this, resource.Label));
                return;
            }

            items.Add(resource.Label, resource);
        }

        /// <summary>
        /// Adds each resource under its label and keeps the first occurrence; two items with the
        /// same label give one entry and one warning.
        /// </summary>
        private void AddResources<T>(List<T> resources) where T : BaseResource
        {
            if (resources == null)
                return;

            foreach (var resource in resources)
            {
                if (items.ContainsKey(resource.Label))
                {
                    Debug.LogWarning(string.Format("[DB][Resources] Added resource already present in resources collection of {0}. Resource {{{1}}} will be skiped", this, resource.Label));
                    continue;
                }

                items.Add(resource.Label, resource);
            }
        }

        /// <summary>
        /// Changes the given dictionary in place and returns it. When "id" is missing but "label"
        /// exists, an id is generated from the label; then each default from entityExtension is
        /// added only if its key is absent.
        /// </summary>
        private IDictionary<string, object> ExtendDeserializedDictionary(IDictionary<string, object> deserializedDictionary)
        {
            if (!deserializedDictionary.ContainsKey("id") && deserializedDictionary.ContainsKey("label"))
            {
                var label = deserializedDictionary["label"];
                var id = PlayliveNoPlaylive.GenerateId(label);
                deserializedDictionary.Add("id", id);
            }

            foreach (var item in entityExtension)
            {
                if (!deserializedDictionary.ContainsKey(item.Key))
                {
                    deserializedDictionary.Add(item.Key, item.Value);
                }
            }

            return deserializedDictionary;
        }

        /// <summary>
        /// An empty collection is passed on as null rather than as an empty list; for example, zero
        /// loaded settings sets the initializer's Settings to null.
        /// </summary>
        private void SetResourcesInitializerProperty(ICollection list, string name, bool mandatory = true)
        {
            object value = list.Count == 0 ? null : list;
            SetResourcesInitializerProperty(value, name, mandatory);
        }

        /// <summary>
        /// Looks up a public property by name on ResourcesInitializer via reflection. A missing
        /// mandatory property throws, while a missing optional one is skipped.
        /// </summary>
        private void SetResourcesInitializerProperty(object value, string name, bool mandatory = true)
        {
            var type = typeof(ResourcesInitializer);
            var property = type.GetProperty(name);
            if (property == null)
            {
                if (mandatory)
                {
                    throw new InvalidOperationException(string.Format("Failed to bind property {0}.{1}.", type.Name, name));
                }

                return;
            }

            // Reflection throws if the value does not fit the property's type; the coroutine
            // catches that and treats it as a load error.
            property.SetValue(resourcesInitializer, value, null);
        }

        /// <summary>
        /// Same first-wins rule as the other overloads, applied to IList inputs.
        /// </summary>
        private void AddResources<T>(IList<T> resources) where T : BaseResource
        {
            if (resources == null)
                return;

            foreach (var resource in resources)
            {
                if (items.ContainsKey(resource.Label))
                {
                    Debug.LogWarning(string.Format("[DB][Resources] Added resource already present in resources collection of {0}. Resource {{{1}}} will be skiped", this, resource.Label));
                    continue;
                }

                items.Add(resource.Label, resource);
            }
        }

        /// <summary>
        /// Runs in three guarded stages: parse assets, push the lists into the initializer, then
        /// copy the initializer's results into the lookup. The first exception is stored in error
        /// and skips the remaining stages.
        /// </summary>
        private IEnumerator InitializeCoroutine(Promise promise)
        {
            Exception error = null;

            InitializationProgress = 0.0f;

            if (error == null)
            {
                Achievements = new List<Achievement>();
                Currencies = new List<Currency>();
                FileHandles = new List<FileHandler>();
                GachaConfigs = new List<GachaConfig>();
                IAPPackages = new List<IAPPackage>();
                ItemPackages = new List<ItemPackage>();
                Items = new List<Item>();
                CustomResource = new List<CustomResource>();
                PeriodicRewardConfigs = new List<PeriodicRewardConfiguration>();
                PromotionPackages = new List<PromotionPackage>();
                Settings = new List<Setting>();

                // Loads every TextAsset under this Resources path; each asset may hold several
                // serialized entities.
                var dbEntitiesTextAssets = UnityEngine.Resources.LoadAll<TextAsset>("NoPlaylive/DB/Entities/");
                for (int i = 0; i < dbEntitiesTextAssets.Length; i++)
                {
                    // Yields one frame per asset so progress can be observed. With 4 assets,
                    // progress reads 0, 0.25, 0.5 and 0.75, and reaches 1.0 only on success.
                    yield return null;
                    InitializationProgress = (float)i / (float)dbEntitiesTextAssets.Length;

                    try
                    {
                        var textAsset = dbEntitiesTextAssets[i];
                        var textualContentList = fileProtocolSerializer.DeserializeMany(textAsset.text);

                        foreach (var deserialized in textualContentList)
                        {
                            // Each malformed entry throws. The catch below records the exception
                            // and breaks out of the asset loop, so one bad entry fails the whole
                            // initialization.
                            if (deserialized == null)
                            {
                                throw new InvalidOperationException("Deserialized object container is undefined.");
                            }

                            var deserializedDictionary = deserialized as IDictionary<string, object>;
                            if (deserializedDictionary == null)
                            {
                                throw new InvalidOperationException(string.Format("Invalid deserialized object container type {0} expected IDictionary<string, object>.", ModestTree.TypeExtensions.Name(deserialized.GetType())));
                            }

                            object resourceType, propertyResourceType;
                            if (deserializedDictionary.TryGetValue("resource_type", out propertyResourceType))
                            {
                                // A resource_type that is not a string becomes null here and is
                                // rejected by the emptiness check below.
                                resourceType = propertyResourceType as string;
                            }
                            else
                            {
                                throw new InvalidOperationException("Deserialized object type identifier was not found.");
                            }

                            if (string.IsNullOrEmpty(resourceType as string))
                            {
                                throw new InvalidOperationException("Deserialized object type identifier is undefined.");
                            }

                            // Defaults and ids must be added before the factories read the
                            // dictionary.
                            ExtendDeserializedDictionary(deserializedDictionary);
                            switch (resourceType as string)
                            {
                                case "Achievement":
                                    Achievements.Add(achievementFactory.FromDictionary(deserializedDictionary));
                                    break;

                                case "Currency":
                                    Currencies.Add(currencyFactory.FromDictionary(deserializedDictionary));
                                    break;

                                case "File":
                                    FileHandles.Add(fileHandlerFactory.FromDictionary(deserializedDictionary));
                                    break;

                                case "GachaConfig":
                                    GachaConfigs.Add(gachaConfigFactory.FromDictionary(deserializedDictionary));
                                    break;

                                case "IAPPackage":
                                    IAPPackages.Add(iapPackageFactory.FromDictionary(deserializedDictionary));
                                    break;

                                case "ItemPackage":
                                    ItemPackages.Add(itemPackageFactory.FromDictionary(deserializedDictionary));
                                    break;

                                case "Item":
                                    Items.Add(itemFactory.FromDictionary(deserializedDictionary));
                                    break;

                                case "LeaguesConfiguration":
                                    // Assigns rather than adds, which is why only the last
                                    // LeaguesConfiguration entry survives.
                                    LeaguesConfig = leaguesConfigFactory.FromDictionary(deserializedDictionary);
                                    break;

                                case "PeriodicRewardSettings":
                                    PeriodicRewardConfigs.Add(periodicRewardConfigFactory.FromDictionary(deserializedDictionary));
                                    break;

                                case "PromotionPackage":
                                    PromotionPackages.Add(promotionPackageFactory.FromDictionary(deserializedDictionary));
                                    break;

                                case "Setting":
                                    Settings.Add(settingFactory.FromDictionary(deserializedDictionary));
                                    break;

                                // Any type string not matched above becomes a CustomResource,
                                // which is later handed to the initializer as OtherResources.
                                default:
                                    CustomResource.Add(customResourceFactory.FromDictionary(deserializedDictionary));
                                    break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        error = e;
                        break;
                    }
                }

                // Unloads every loaded asset, including after a parse error, once the parsed data
                // has been copied out of it.
                yield return null;
                foreach (var entityTextAsset in dbEntitiesTextAssets)
                {
                    UnityEngine.Resources.UnloadAsset(entityTextAsset);
                }
            }

            if (error == null)
            {
                try
                {
                    // Property names must match ResourcesInitializer exactly. These calls are
                    // mandatory, so a missing property throws and fails the load.
                    SetResourcesInitializerProperty(Achievements, "Achievements");
                    SetResourcesInitializerProperty(Currencies, "Currencies");
                    SetResourcesInitializerProperty(FileHandles, "FileHandles");
                    SetResourcesInitializerProperty(GachaConfigs, "GachaConfigs");
                    SetResourcesInitializerProperty(IAPPackages, "IAPPackages");
                    SetResourcesInitializerProperty(ItemPackages, "ItemPackages");
                    SetResourcesInitializerProperty(Items, "Items");
                    SetResourcesInitializerProperty(LeaguesConfig, "LeaguesConfig");
                    // The CustomResource list goes to the initializer's OtherResources property.
                    SetResourcesInitializerProperty(CustomResource, "OtherResources");
                    SetResourcesInitializerProperty(PeriodicRewardConfigs, "PeriodicRewardConfigs");
                    SetResourcesInitializerProperty(PromotionPackages, "PromotionPackages");
                    SetResourcesInitializerProperty(Settings, "Settings");

                    // The completion flags are optional: if the initializer has no such property,
                    // the call returns without error.
                    SetResourcesInitializerProperty(true, "IsFinished", false);
                    SetResourcesInitializerProperty(true, "IsSuccessful", false);
                }
                catch (Exception e)
                {
                    error = e;
                }
            }

            if (error == null)
            {
                bool resourcesAvailable = resourcesInitializer.IsSuccessful;

                // Reads back from the initializer rather than from the local lists, so the lookup
                // holds whatever the initializer exposes after being given those lists.
                AddResources(resourcesInitializer.Achievements);
                AddResources(resourcesInitializer.Currencies);
                AddResources(resourcesInitializer.FileHandles);
                AddResources(resourcesInitializer.GachaConfigs);
                AddResources(resourcesInitializer.IAPPackages);
                AddResources(resourcesInitializer.ItemPackages);
                AddResources(resourcesInitializer.Items);
                AddResources(resourcesInitializer.LeaguesConfig);
                AddResources(resourcesInitializer.OtherResources);
                AddResources(resourcesInitializer.PeriodicRewardConfigs);
                AddResources(resourcesInitializer.PromotionPackages);
                AddResources(resourcesInitializer.Settings);
            }
            else
            {
                // On failure the typed lists are dropped; Dispose below clears the lookup, the
                // flags and the remaining state.
                Achievements = null;
                Currencies = null;
                FileHandles = null;
                GachaConfigs = null;
                IAPPackages = null;
                ItemPackages = null;
                Items = null;
                CustomResource = null;
                PeriodicRewardConfigs = null;
                PromotionPackages = null;
                Settings = null;
            }

            // Forces a garbage collection after the text assets are released, then blocks until
            // pending finalizers have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (error == null)
            {
                // Progress is set to 1 only on success; on failure Dispose resets it to 0 before
                // the promise is rejected.
                InitializationProgress = 1.0f;
                promise.Resolve();
            }
            else
            {
                Dispose();
                promise.Reject(error);
            }

            yield break;
        }

        public float InitializationProgress { get; private set; }

        /// <summary>
        /// Shows the current session's application id in braces, or empty braces when there is no
        /// session; the log messages above use this text.
        /// </summary>
        public override string ToString()
        {
            string appId = (Registry.SessionProvider == null || Registry.SessionProvider.Session == null) ? null : Registry.SessionProvider.Session.ApplicationId;
            return string.Format("{{{0}}}", appId);
        }
    }
}
