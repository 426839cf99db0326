/*
 * Wraps one backend resource as a purchasable store entry, reading its settings from the entity's
 * Properties and falling back to a default when a key is absent or unreadable. Cross-references to
 * a required character, a required mission and a UI layout are resolved by id through the shared
 * BackendData catalogs, and reward currencies come from the resource's package content.
 * GetPurchasePackStatus folds the inventory's purchase status, Enabled, the availability window
 * and those requirements into one availability flag and a remaining time. Purchase and
 * GetPurchaseStatus both go to the inventory's purchase service, keyed by this entity's Id.
 * Initialization has no work to do and resolves at once.
 */
using System;
using System.Collections.Generic;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Purchases;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.UI;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Backend.Purchases
{
    public class BackendPurchase : BackendEntity, IBackendPurchase
    {
        private const string PROPERTY_KEY_FOR_ORDER = "order";
        private const string PROPERTY_KEY_FOR_DISPOSABLE = "disposable";
        private const string PROPERTY_KEY_FOR_ENABLED = "enabled";
        private const string PROPERTY_KEY_FOR_TYPE = "type";
        private const string PROPERTY_KEY_FOR_AVAILABILITY_BEGIN = "availability_begin";
        private const string PROPERTY_KEY_FOR_AVAILABILITY_END = "availability_end";
        private const string PROPERTY_KEY_FOR_AVAILABILITY_DURATION = "availability_duration";
        private const string PROPERTY_KEY_FOR_CHARACTER = "character";
        private const string PROPERTY_KEY_FOR_MISSION = "mission";
        private const string PROPERTY_KEY_FOR_UI_LAYOUT = "ui_layout";
        private const string PROPERTY_KEY_FOR_UI_IMAGE = "ui_image";

        /// <summary>
        /// Kept to read package content for rewards and to choose the default Type from the
        /// resource's runtime type.
        /// </summary>
        private readonly BaseResource resource;
        /// <summary>
        /// Shared source of the lookup catalogs, the clock and the inventory purchase service used
        /// below.
        /// </summary>
        private readonly BackendData backendData;

        public BackendPurchase(BaseResource resource, IBackendPurchasesCatalog parent, BackendData backendData)
            : base(resource)
        {
            this.resource = resource;
            this.backendData = backendData;
            Parent = parent;
        }

        public IBackendPurchasesCatalog Parent { get; private set; }

        public int Order
        {
            get { return BackendHelpers.GetIntSafely(Properties, PROPERTY_KEY_FOR_ORDER) ?? 0; }
        }

        public bool Disposable
        {
            get { return BackendHelpers.GetBoolSafely(Properties, PROPERTY_KEY_FOR_DISPOSABLE) ?? false; }
        }

        public int AvailabilityDuration
        {
            get { return BackendHelpers.GetIntSafely(Properties, PROPERTY_KEY_FOR_AVAILABILITY_DURATION) ?? 0; }
        }

        public DateTime AvailabilityBeginTime
        {
            // DateTime.MinValue stands for no begin time, so the now >= begin check in
            // GetPurchasePackStatus always passes.
            get { return BackendHelpers.GetDateTimeSafely(Properties, PROPERTY_KEY_FOR_AVAILABILITY_BEGIN) ?? DateTime.MinValue; }
        }

        public DateTime AvailabilityEndTime
        {
            get
            {
                // With no end key the end is DateTime.MaxValue, which makes the entry
                // non-temporary.
                DateTime end = BackendHelpers.GetDateTimeSafely(Properties, PROPERTY_KEY_FOR_AVAILABILITY_END) ?? DateTime.MaxValue;
                DateTime begin = AvailabilityBeginTime;
                // Begin plus duration wins when it comes earlier than the stored end. Example:
                // begin 10:00, duration 3600 and end 12:00 give 11:00. With end 10:30 the result
                // is 10:30. Without a begin time the duration is ignored.
                return AvailabilityDuration > 0 && begin != DateTime.MinValue && begin.AddSeconds(AvailabilityDuration) < end ? begin.AddSeconds(AvailabilityDuration) : end;
            }
        }

        public bool Temporary
        {
            // True when an end exists, whether it came from the end key or from begin plus
            // duration.
            get { return AvailabilityEndTime != DateTime.MaxValue; }
        }

        public ProductType ProductType
        {
            // A disposable pack is bought once, which matches the status rule that blocks a
            // disposable pack after one purchase.
            get { return Disposable ? ProductType.NonConsumable : ProductType.Consumable; }
        }

        public ICharacter RequredCharacter
        {
            get
            {
                ICharacter character;
                string id = BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_CHARACTER);
                // A missing id or an id unknown to the catalog gives null, which
                // GetPurchasePackStatus reads as no requirement.
                return id != null && this.backendData.Characters.TryGetValue(id, out character) ? character : null;
            }
        }

        public IBackendMission RequredMission
        {
            get
            {
                IBackendMission mission;
                string id = BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_MISSION);
                return id != null && this.backendData.Missions.TryGetValue(id, out mission) ? mission : null;
            }
        }

        public bool Enabled
        {
            // A missing key leaves the purchase enabled.
            get { return BackendHelpers.GetBoolSafely(Properties, PROPERTY_KEY_FOR_ENABLED) ?? true; }
        }

        public BackendPurchaseType Type
        {
            get
            {
                BackendPurchaseType type;
                // Parsing ignores case. When the key is missing or is not a member name,
                // PromotionPackage resources become Featured and every other resource becomes
                // Premium.
                return Enum.TryParse(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_TYPE), true, out type) ? type
                    : this.resource is PromotionPackage ? BackendPurchaseType.Featured : BackendPurchaseType.Premium;
            }
        }

        public IBackendUILayoutPromopack UILayout
        {
            get
            {
                IBackendUILayoutPromopack layout;
                string id = BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_UI_LAYOUT);
                return id != null && this.backendData.UILayoutPromopacks.TryGetValue(id, out layout) ? layout : null;
            }
        }

        public string UIImage
        {
            get { return BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_UI_IMAGE); }
        }

        public IList<BackendItemCount<ICurrency>> GetRewards()
        {
            var result = new List<BackendItemCount<ICurrency>>();
            // Reads the added values of the package items in the resource's content. Entries whose
            // label is not a known currency are skipped, and each quantity is cast to int.
            foreach (AddedValue reward in BackendHelpers.GetAddedValues(BackendHelpers.GetPackageItemsSafely(BackendHelpers.GetContentSafely(this.resource))))
            {
                ICurrency currency;
                if (this.backendData.Currencies.TryGetValue(reward.ItemLabel, out currency))
                {
                    result.Add(new BackendItemCount<ICurrency> { Item = currency, Count = (int)reward.Quantity });
                }
            }
            return result;
        }

        public IList<BackendItemCount<ICurrency>> GetPurchasePackRewards()
        {
            // Returns the same list as GetRewards.
            return GetRewards();
        }

        public BackendPurchasePackStatus GetPurchasePackStatus()
        {
            DateTime now = this.backendData.Time.Now;
            BackendPurchaseStatus status = GetPurchaseStatus();
            IBackendMission mission = RequredMission;
            ICharacter character = RequredCharacter;
            // The status from the inventory decides first. A store purchase also counts, unless
            // the pack is disposable and has already been bought at least once. After that the
            // current time must lie in [begin, end), a required mission must be passed, and a
            // required character must implement IInInventory and be in the inventory.
            return new BackendPurchasePackStatus
            {
                IsAvaliable = Enabled && (status.IsAvailable || (status.IsStorePurchase && !(Disposable && status.PurchasesCount > 0)))
                    && now >= AvailabilityBeginTime && now < AvailabilityEndTime
                    && (mission == null || mission.IsMissionPassed)
                    && (character == null || character is IInInventory && ((IInInventory)character).IsInInventory),
                AvailabilityDuration = Temporary ? (int)Math.Max(Math.Ceiling((AvailabilityEndTime - now).TotalSeconds), 0) : 0
            };
        }

        public IPromise<IBackendInventoryChanges> Purchase()
        {
            // The inventory result is cast to IBackendInventoryChanges for callers.
            return this.backendData.Inventory.Purchase.Purchase(Id).Then(changes => (IBackendInventoryChanges)changes);
        }

        public BackendPurchaseStatus GetPurchaseStatus()
        {
            return this.backendData.Inventory.Purchase.GetItemPurchaseStatus(Id);
        }

        public bool IsInitialized
        {
            // Always initialized, because all data is read lazily from the resource.
            get { return true; }
        }

        public IPromise Initialize()
        {
            return Promise.Resolved();
        }
    }
}
