/*
 * Saves and loads one profile's inventory as a JSON file kept with a backup copy. Load reads the
 * file and converts Json.NET tokens into plain dictionaries and lists through Normalize. It
 * restores each item through the inventory, totals the free counts of non-unique items by label,
 * and gathers the services' metadata. Save walks the other way: it writes the counts and content
 * of every non-empty item, keeps achievement data at the top level of the file, and puts other
 * services' data under "metadata". GetInventoryTemplate reads a starting item list from a profile
 * property that can be shaped as a dictionary or as a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories
{
    // Kept among the profiles' files so that wiping the profiles wipes it too.
    public class BackendInventoryNoPlaylive
    {
        #region Constants

        private const string KEY_FOR_METADATA = "metadata";
        private const string KEY_FOR_FREE = "free";
        private const string KEY_FOR_BLOCKED = "blocked";
        private const string KEY_FOR_UPGRADED = "upgraded";
        private const string KEY_FOR_PROMISED = "promised";
        private const string BACKUP_FILE_POSTFIX = "_backup";
        private const string PROFILE_KEY_FOR_INVENTORY_TEMPLATE = "inventory_template";
        private const string DEFAULT_PROFILE_ID = "main_profile";

        #endregion

        #region Fields

        /// <summary>
        /// The live inventory that Load restores into and Save reads from.
        /// </summary>
        private readonly BackendInventory inventory;

        #endregion

        #region Constructors

        public BackendInventoryNoPlaylive(BackendInventory inventory)
        {
            this.inventory = inventory;
        }

        #endregion

        #region Properties

        public string File
        {
            get
            {
                // Without a profile or profile id the path ends in "main_profile", so all such
                // cases share one file.
                string profileId = this.inventory.Profile != null && !string.IsNullOrEmpty(this.inventory.Profile.Id) ? this.inventory.Profile.Id : DEFAULT_PROFILE_ID;
                return BackendNoPlaylive.PROFILES_PATH + BackendNoPlaylive.NO_PLAYLIVE_INVENTORY_PATH + profileId;
            }
        }

        /// <summary>
        /// The backup is the main path with "_backup" appended; reads and writes pass both paths.
        /// </summary>
        public string BackupFile
        {
            get { return this.File + BACKUP_FILE_POSTFIX; }
        }

        /// <summary>
        /// True when the last Load found no readable dictionary; cleared by a successful Save.
        /// </summary>
        public bool IsNew { get; private set; }

        #endregion

        #region Methods

        public BackendInventoryInitializationState Load()
        {
            // The file's JSON is normalized first, so every later cast sees Dictionary<string,
            // object> and List<object> rather than JObject and JArray.
            IDictionary<string, object> data = Normalize(ES2NoAlloc.ReadJsonWithBackup(this.File, this.BackupFile)) as IDictionary<string, object>;
            this.IsNew = data == null;

            var nonUniqueInventory = new Inventory { Id = this.inventory.Profile != null ? this.inventory.Profile.Id : null };
            IDictionary<string, object> itemsData = BackendHelpers.GetDictionarySafely(data, BackendNoPlaylive.NO_PLAYLIVE_INVENTORY_KEY_FOR_INVENTORY);
            if (itemsData != null)
            {
                foreach (KeyValuePair<string, object> itemData in itemsData)
                {
                    // Normalize produces Dictionary<string, object>, so this cast only skips
                    // entries that were not JSON objects.
                    var metadata = itemData.Value as Dictionary<string, object>;
                    if (metadata == null)
                    {
                        continue;
                    }

                    // Save keys each item by its id and writes no id field inside the item, so the
                    // id is put back from the key before the item is restored.
                    metadata[ResourceFields.Id.Value] = itemData.Key;
                    var itemCounts = new BackendInventoryItemCounts
                    {
                        FreeCount = BackendHelpers.GetIntSafely(metadata, KEY_FOR_FREE) ?? 0,
                        BlockedCount = BackendHelpers.GetIntSafely(metadata, KEY_FOR_BLOCKED) ?? 0,
                        UpgradedCount = BackendHelpers.GetIntSafely(metadata, KEY_FOR_UPGRADED) ?? 0,
                        PromisedCount = BackendHelpers.GetIntSafely(metadata, KEY_FOR_PROMISED) ?? 0
                    };
                    BackendInventoryItem inventoryItem = this.inventory.RestoreInventoryItem(metadata, itemCounts);
                    // Unique items are left out of the tally. Entries with the same label add up:
                    // free counts 3 and 2 give 5, and a negative free count adds 0.
                    if (inventoryItem != null && !this.inventory.GetCatalogItemUniqueness(inventoryItem.CatalogItem).IsUnique)
                    {
                        uint count;
                        nonUniqueInventory.Items.TryGetValue(inventoryItem.Label, out count);
                        nonUniqueInventory.Items[inventoryItem.Label] = count + (uint)Math.Max(itemCounts.FreeCount, 0);
                    }
                }
            }

            var metadataData = BackendHelpers.GetDictionarySafely(data, KEY_FOR_METADATA) ?? new Dictionary<string, object>();
            // Achievement data lies at the top level of the file, so it is moved into the metadata
            // map under the achievements service's key. Initialize then looks it up like any other
            // service's data.
            metadataData[BackendNoPlaylive.NO_PLAYLIVE_INVENTORY_KEY_FOR_ACHIEVEMENTS] =
                BackendHelpers.GetDictionarySafely(data, BackendNoPlaylive.NO_PLAYLIVE_INVENTORY_KEY_FOR_ACHIEVEMENTS) ?? new Dictionary<string, object>();

            return new BackendInventoryInitializationState
            {
                NonUniqueInventory = nonUniqueInventory,
                Metadata = metadataData
            };
        }

        /// <summary>
        /// Rebuilds the whole file from current state rather than editing what was loaded.
        /// </summary>
        public void Save()
        {
            var itemsData = new Dictionary<string, object>();
            foreach (BackendInventoryItem inventoryItem in this.inventory.Values)
            {
                BackendInventoryItemCounts itemCounts = this.inventory.GetInventoryItemCounts(inventoryItem.Id);
                bool isEmpty = itemCounts.FreeCount == 0 && itemCounts.BlockedCount == 0 && itemCounts.UpgradedCount == 0 && itemCounts.PromisedCount == 0;
                // Items with all four counts at zero and no content are not saved; on the next
                // Load they are simply absent.
                if (isEmpty && BackendHelpers.IsNullOrEmpty(inventoryItem.Content))
                {
                    continue;
                }

                var itemData = new Dictionary<string, object>();
                itemData[ResourceFields.Label.Value] = inventoryItem.Label;
                if (!BackendHelpers.IsNullOrEmpty(inventoryItem.Content))
                {
                    // The key for the whole entry is the item id, and Load restores the id from
                    // that key.
                    itemData[ResourceFields.Content.Value] = BackendInventory.CloneObject(inventoryItem.Content);
                }
                itemData[KEY_FOR_FREE] = (long)itemCounts.FreeCount;
                itemData[KEY_FOR_BLOCKED] = (long)itemCounts.BlockedCount;
                itemData[KEY_FOR_UPGRADED] = (long)itemCounts.UpgradedCount;
                itemData[KEY_FOR_PROMISED] = (long)itemCounts.PromisedCount;
                itemsData[inventoryItem.Id] = itemData;
            }

            var metadataData = new Dictionary<string, object>();
            IDictionary<string, object> achievementsData = null;
            // Services without a MetadataKey, or that return null metadata, add nothing to the
            // file.
            foreach (BackendInventoryService service in this.inventory.Services)
            {
                if (service.MetadataKey == null)
                {
                    continue;
                }

                IDictionary<string, object> serviceData = service.GetMetadata();
                if (serviceData == null)
                {
                    continue;
                }

                // This mirrors Load: achievement data goes to the top level, and every other
                // service goes under "metadata".
                if (string.Equals(service.MetadataKey, BackendNoPlaylive.NO_PLAYLIVE_INVENTORY_KEY_FOR_ACHIEVEMENTS))
                {
                    achievementsData = serviceData;
                }
                else
                {
                    metadataData[service.MetadataKey] = serviceData;
                }
            }

            var data = new Dictionary<string, object>
            {
                { BackendNoPlaylive.NO_PLAYLIVE_INVENTORY_KEY_FOR_INVENTORY, itemsData },
                { BackendNoPlaylive.NO_PLAYLIVE_INVENTORY_KEY_FOR_ACHIEVEMENTS, achievementsData ?? new Dictionary<string, object>() },
                { KEY_FOR_METADATA, metadataData }
            };
            BackendNoPlayliveWriteBatching.Write(data, this.File, this.BackupFile, true);
            this.IsNew = false;
        }

        /// <summary>
        /// A dictionary template maps labels to quantities, while a list template holds
        /// reward-style dictionaries read through AddedValue. After Normalize a value cannot be
        /// both a dictionary and a list, so at most one branch adds entries. Duplicate labels are
        /// kept, and entries with quantity 0 are dropped at the end.
        /// </summary>
        public IList<KeyValuePair<string, uint>> GetInventoryTemplate()
        {
            var result = new List<KeyValuePair<string, uint>>();
            object template = this.inventory.Profile != null && this.inventory.Profile.Properties != null
                ? BackendHelpers.GetObjectSafely(this.inventory.Profile.Properties, PROFILE_KEY_FOR_INVENTORY_TEMPLATE)
                : null;
            template = Normalize(template);

            var templateDictionary = template as IDictionary<string, object>;
            if (templateDictionary != null)
            {
                foreach (KeyValuePair<string, object> kv in templateDictionary)
                {
                    result.Add(new KeyValuePair<string, uint>(kv.Key, BackendHelpers.ConvertToUIntSafely(kv.Value)));
                }
            }

            var templateList = template as IList<object>;
            if (templateList != null)
            {
                foreach (object element in templateList)
                {
                    AddedValue addedValue = AddedValue.FromDictionary(element as IDictionary<string, object>);
                    if (addedValue != null)
                    {
                        result.Add(new KeyValuePair<string, uint>(addedValue.ItemLabel, addedValue.Quantity));
                    }
                }
            }

            return result.Where(kv => kv.Value > 0).ToList();
        }

        /// <summary>
        /// Recursively turns Json.NET tokens and any dictionaries or sequences into
        /// Dictionary&lt;string, object&gt; and List&lt;object&gt;, leaving scalars unchanged. For
        /// example, {"a": [1, "b"]} becomes a dictionary whose "a" entry is a list holding 1 and
        /// "b".
        /// </summary>
        public static object Normalize(object value)
        {
            var token = value as JToken;
            // Tokens are handled first because JObject and JArray are also enumerable and would
            // otherwise fall into the generic list branch.
            if (token != null)
            {
                if (token is JValue)
                {
                    return ((JValue)token).Value;
                }
                if (token is JObject)
                {
                    return ((JObject)token).Properties().ToDictionary(property => property.Name, property => Normalize(property.Value));
                }
                // Any other token, such as an array, becomes a list of its normalized children.
                return token.Children().Select(Normalize).ToList();
            }

            var dictionary = value as IDictionary;
            // Non-generic dictionaries have their keys turned into strings. Dictionary<string,
            // object> also implements IDictionary, so it is rebuilt here too.
            if (dictionary != null)
            {
                var result = new Dictionary<string, object>(dictionary.Count);
                foreach (DictionaryEntry entry in dictionary)
                {
                    result[Convert.ToString(entry.Key)] = Normalize(entry.Value);
                }
                return result;
            }

            // This branch catches IDictionary<string, object> implementations that do not
            // implement the non-generic IDictionary.
            var genericDictionary = value as IDictionary<string, object>;
            if (genericDictionary != null)
            {
                return genericDictionary.ToDictionary(kv => kv.Key, kv => Normalize(kv.Value));
            }

            var list = value as IEnumerable;
            // Strings are enumerable as characters, so they are excluded and returned as they are.
            if (list != null && !(value is string))
            {
                return list.Cast<object>().Select(Normalize).ToList();
            }

            return value;
        }

        #endregion

        /// <summary>
        /// Shows the inventory file path in braces.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{{{0}}}", this.File);
        }
    }
}
