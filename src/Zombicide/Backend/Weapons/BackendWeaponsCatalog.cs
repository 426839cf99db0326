/*
 * Keeps one weapon for each mutable inventory item whose label starts with "wp_", keyed by the
 * mutable item's id and built from the matching "db_weapons" row. Initialize loads those rows into
 * label-keyed sources and tries to add every current mutable item. Only after all of them resolve
 * does it subscribe to the mutable items service. From then on, each service event names a mutable
 * item id, which adds or removes a weapon. The catalog also finds weapons hidden behind another
 * item in characters' right hands, resolves the weapons an inventory operation gains, and builds
 * detached temporary weapons from a level id. Its ICollection view is read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Weapons;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Loading.Spreadsheets;
using RSG;
using UnityEngine;
using SortedList = System.Collections.Generic.SortedList<string, Selrolor.Zombicide.Backend.Types.IWeapon>;

namespace Selrolor.Zombicide.Backend.Weapons
{
    public class BackendWeaponsCatalog : BackendCatalogGeneric<IWeapon>, IBackendWeaponsCatalog
    {
        /// <summary>
        /// Example: the short label "axe" becomes the sources key "wp_axe".
        /// </summary>
        private const string WEAPON_ID_FORMAT = "wp_{0}";

        private readonly BackendData backendData;

        private readonly SortedList items = new SortedList();

        /// <summary>
        /// Spreadsheet rows keyed by their "label" column. Initialize rebuilds this map, and
        /// AddItem and GetTemporaryWeapon read it.
        /// </summary>
        private IDictionary<string, object> sources;
        /// <summary>
        /// Set only in Initialize's success handler. When it is non-null, the finalizer knows the
        /// change handler was attached.
        /// </summary>
        private IBackendMutableItemsService mutableItemsService; //cached reference

        public BackendWeaponsCatalog(BackendData backendData)
        {
            this.backendData = backendData;
        }
        /// <summary>
        /// Detaches the handler through backendData.Inventory.MutableItems, not through the cached
        /// field.
        /// </summary>
        ~BackendWeaponsCatalog()
        {
            if (mutableItemsService != null)
            {
                backendData.Inventory.MutableItems.PropertyChanged -= OnMutableItemsPropertyChanged;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(BackendId.GetObjectId(sender));
        }

        protected override SortedList GetItems()
        {
            return items;
        }

        /// <summary>
        /// The checks run in this order: null item, a label that is missing or lacks the "wp_"
        /// prefix, then no matching row. Each check rejects instead of throwing.
        /// </summary>
        private IPromise<IWeapon> AddItem(BackendMutableItem mutableItem)
        {
            if (mutableItem == null)
            {
                return Promise<IWeapon>.Rejected(new InvalidOperationException($"Mutable item is not defined for {this}"));
            }

            if (mutableItem.Label == null ||
                !mutableItem.Label.StartsWith("wp_"))
            {
                return Promise<IWeapon>.Rejected(new InvalidOperationException($"Mutable item {mutableItem} label is not defined for {this}"));
            }

            Dictionary<string, object> weaponsDatabaseRecord = sources.GetDictionarySafely(mutableItem.Label);
            if (weaponsDatabaseRecord == null)
            {
                return Promise<IWeapon>.Rejected(new InvalidOperationException($"[DB][Weapons] Weapon resource {{{mutableItem.Label}}} not found for {this}"));
            }

            BackendWeapon backendEntryForWeapon = new BackendWeapon(weaponsDatabaseRecord, mutableItem, backendData);
            backendEntryForWeapon.PropertyChanged += OnPropertyChanged;
            // The entry is stored before its level part finishes initializing. Add throws on a
            // duplicate id, so callers check ContainsKey first or clear the list.
            items.Add(mutableItem.Id, backendEntryForWeapon);
            // A weapon that is already initialized resolves at once. Otherwise the promise waits
            // for Initialize and then yields the same weapon.
            return backendEntryForWeapon.IsInitialized ?
                Promise<IWeapon>.Resolved(backendEntryForWeapon) :
                backendEntryForWeapon.Initialize().Then(() => Promise<IWeapon>.Resolved(backendEntryForWeapon));
        }

        /// <summary>
        /// Detaches the change handler before removing the entry. Returns false when the id is not
        /// tracked, so callers raise no event.
        /// </summary>
        private bool RemoveItem(string id)
        {
            IWeapon backendEntry;
            if (items.TryGetValue(id, out backendEntry))
            {
                (backendEntry as IBackendWeapon).PropertyChanged -= OnPropertyChanged;
                items.Remove(id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The property name is read as a mutable item id. An empty or missing name is ignored,
        /// because it names no item.
        /// </summary>
        private void OnMutableItemsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null ||
                string.IsNullOrEmpty(e.PropertyName))
            {
                return;
            }

            string mutableItemId = e.PropertyName;

            BackendMutableItem mutableItem = backendData.Inventory.MutableItems.GetMutableItemByMutableItemId(mutableItemId);
            // If the id still resolves to a mutable item that is not tracked yet, a weapon is
            // added. An item that is already tracked is left untouched. If the id no longer
            // resolves, the weapon is removed.
            if (mutableItem != null)
            {
                if (!items.ContainsKey(mutableItemId))
                {
                    AddItem(mutableItem)
                        .Then(
                            r =>
                            {
                                // The incoming event args are forwarded, so listeners receive the
                                // mutable item id. This happens only after the new weapon has
                                // finished initializing.
                                NotifyPropertyChanged(e);
                            },
                            ProjectRestarter.RequestRestart
                            );
                }
            }
            else
            {
                if (RemoveItem(mutableItemId))
                {
                    NotifyPropertyChanged(e);
                }
            }
        }

        public IBackendWeaponsSettings Settings
        {
            get;
            private set;
        }

        /// <summary>
        /// Only characters whose Hands is IBackendCharacterHands are checked, and only their right
        /// hand. A weapon counts as hidden when the hand's Item is not the same object as its
        /// UnhidedItem. The HashSet drops a weapon reported by more than one character.
        /// </summary>
        public ICollection<IWeapon> GetHidedWeapons()
        {
            IEnumerable<IWeapon> hidedWeapons = ((IBackendCatalogGeneric<ICharacter>)backendData.Characters).Values
                .Select(character => character.Hands)
                .OfType<IBackendCharacterHands>()
                .Select(hands => hands.RightHand)
                .Where(hand => !ReferenceEquals(hand.Item, hand.UnhidedItem))
                .Select(hand => hand.UnhidedItem.Weapon);
            return new HashSet<IWeapon>(hidedWeapons);
        }

        public ICollection<IWeapon> GetUnhidedWeapons()
        {
            ICollection<IWeapon> hidedWeapons = GetHidedWeapons();
            // Returns a new array snapshot of the tracked weapons minus the hidden ones, in key
            // order.
            return items.Values.Where(weapon => !hidedWeapons.Contains(weapon)).ToArray();
        }

        public IPromise<ICollection<IWeapon>> GetWeaponsFromInventoryOperation(IBackendInventoryChanges inventoryOperation)
        {
            if (inventoryOperation == null)
            {
                return Promise<ICollection<IWeapon>>.Rejected(new ArgumentNullException("inventoryOperation"));
            }

            // Only count changes with a positive Delta count, and inventory items without a
            // mutable item are skipped. The queries are lazy and run when Promise.All enumerates
            // them.
            var weaponsCountChanges = inventoryOperation.CountChanges
                .Where(countChange => countChange.Delta > 0)
                .Select(countChange => backendData.Inventory.MutableItems.GetMutableItemByInventoryItemId(countChange.InventoryItem.Id))
                .Where(mutableItem => mutableItem != null);

            // Tracked weapons are reused. Untracked ones go through AddItem, so one rejection
            // rejects the whole result.
            IEnumerable<IPromise<IWeapon>> weaponPromises = weaponsCountChanges
                .Select(
                    mutableItem =>
                        items.ContainsKey(mutableItem.Id) ?
                        Promise<IWeapon>.Resolved(items[mutableItem.Id]) :
                        AddItem(mutableItem));
            return Promise<IWeapon>.All(weaponPromises).Then(r => (ICollection<IWeapon>)r.ToArray());
        }

        /// <summary>
        /// Returns null for an empty id or when no row matches. The id is cut at "_" separators by
        /// the helpers below, and the remaining short label is formatted with WEAPON_ID_FORMAT.
        /// </summary>
        public IWeapon GetTemporaryWeapon(string weaponLevelId)
        {
            if (string.IsNullOrEmpty(weaponLevelId))
            {
                return null;
            }

            string resourceLabelWithOutLevel = BackendHelpers.GetResourceLabelWithOutPostfix(
                weaponLevelId,
                "_");

            string shortLabel = BackendHelpers.GetResourceLabelWithOutPrefix(
                resourceLabelWithOutLevel,
                "_");

            string weaponLabel = string.Format(WEAPON_ID_FORMAT, shortLabel);

            Dictionary<string, object> weaponSource = sources.GetDictionarySafely(weaponLabel);
            if (weaponSource == null)
            {
                return null;
            }

            // The weapon is built on a new mutable item with no id of its own. It is neither
            // stored in items nor subscribed to. The full weaponLevelId goes on as the level
            // override.
            BackendMutableItem mutableItem = new BackendMutableItem(backendData.Inventory, null);
            BackendWeapon backendWeapon = new BackendWeapon(weaponSource, mutableItem, backendData, weaponLevelId);
            return backendWeapon;
        }

        #region IBackendInitializable
        public bool IsInitialized
        {
            get;
            private set;
        }

        public IPromise Initialize()
        {
            IPromise promise = null;

            // Resetting first means a failed reload leaves an empty catalog with IsInitialized
            // false.
            IsInitialized = false;
            items.Clear();

            if (promise == null &&
                backendData == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }

            if (promise == null)
            {
                if (backendData.Inventory == null ||
                    backendData.Inventory.MutableItems == null)
                {
                    promise = Promise.Rejected(new InvalidOperationException("Mutable items service is not defined"));
                }
            }

            if (promise == null)
            {
                // A null spreadsheet leaves sources empty. A repeated label makes Dictionary.Add
                // throw, and this load is outside any try block.
                sources = new Dictionary<string, object>();
                IEnumerable<IDictionary<string, object>> spreadsheet = SpreadsheetsHelper.LoadDictionariesSpreadsheet("db_weapons");
                if (spreadsheet != null)
                {
                    foreach (IDictionary<string, object> item in spreadsheet)
                    {
                        string label = item.GetStringSafely("label");
                        sources.Add(label, item);
                    }
                }
            }

            if (promise == null)
            {
                // Settings is recreated on each successful run of the checks.
                Settings = new BackendWeaponsSettings(backendData);

                List<IPromise> addWeaponItemPromises = new List<IPromise>();

                IEnumerable<BackendMutableItem> mutableItems = backendData.Inventory.MutableItems.GetMutableItems();
                foreach (BackendMutableItem mutableItem in mutableItems)
                {
                    // Each IWeapon result is dropped, so the list can be combined with
                    // Promise.All.
                    addWeaponItemPromises.Add(
                        AddItem(mutableItem)
                            .Then(r => Promise.Resolved())
                        );
                }

                // Promise.All rejects as soon as any mutable item fails AddItem.
                promise = Promise.All(addWeaponItemPromises);
            }

            promise
                .Then(
                    () =>
                    {
                        // The service is subscribed to only after every initial weapon is in
                        // place. Events that arrive earlier are not seen.
                        mutableItemsService = backendData.Inventory.MutableItems; //refreshing reference
                        if (mutableItemsService != null)
                        {
                            backendData.Inventory.MutableItems.PropertyChanged += OnMutableItemsPropertyChanged;
                        }

                        IsInitialized = true;
                    },
                    e =>
                    {
                        Debug.LogError($"[DB][Weapons] Loading of {this} failed with Error = {e}");
                    }
                );

            return promise;
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Used for per-weapon events, where the name is the sender's id.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Forwards the service's own args, so listeners get the mutable item id. A null args value
        /// becomes an empty name.
        /// </summary>
        private void NotifyPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e ?? new PropertyChangedEventArgs(string.Empty));
            }
        }
        #endregion

        #region IEnumerable
        /// <summary>
        /// Enumerates the tracked weapons in the SortedList's key order.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetItems().Values.GetEnumerator();
        }
        #endregion

        #region ICollection<IWeapon>
        int ICollection<IWeapon>.Count
        {
            get
            {
                return GetItems().Values.Count;
            }
        }
        /// <summary>
        /// The collection reports itself as read-only. Add, Clear and Remove throw
        /// NotSupportedException, so the contents change only through Initialize and the mutable
        /// items events.
        /// </summary>
        bool ICollection<IWeapon>.IsReadOnly
        {
            get
            {
                return true;
            }
        }
        void ICollection<IWeapon>.Add(IWeapon item)
        {
            throw new NotSupportedException();
        }
        void ICollection<IWeapon>.Clear()
        {
            throw new NotSupportedException();
        }
        bool ICollection<IWeapon>.Contains(IWeapon item)
        {
            return GetItems().Values.Contains(item);
        }
        void ICollection<IWeapon>.CopyTo(IWeapon[] array, int arrayIndex)
        {
            GetItems().Values.CopyTo(array, arrayIndex);
        }
        bool ICollection<IWeapon>.Remove(IWeapon item)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IEnumerable<IWeapon>
        IEnumerator<IWeapon> IEnumerable<IWeapon>.GetEnumerator()
        {
            return GetItems().Values.GetEnumerator();
        }
        #endregion

        #region System.Object
        public override string ToString()
        {
            // Falls back to "{}" when there is no backend data or inventory.
            return backendData != null && backendData.Inventory != null ? backendData.Inventory.ToString() : "{}";
        }
        #endregion

        #region IBackendWeaponsCatalog

        int IBackendWeaponsCatalog.Count
        {
            get
            {
                // Forwards to the Count inherited from the base catalog.
                return Count;
            }
        }
        #endregion
    }
}
