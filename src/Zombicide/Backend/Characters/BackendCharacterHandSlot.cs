/*
 * One hand of a character, backed by an inventory slot labelled from the character id and the
 * hand. The equipped weapon is read as follows: the slot's first inventory item with a positive
 * count leads to its mutable item, and that item's id is looked up in the weapons dictionary.
 * SetItem builds a map of count deltas per slot and per item and sends it through the slots
 * service. The constructor subscribes to slot and weapon changes. It re-raises those changes as a
 * PropertyChanged with an empty name when they concern this slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;
using Selrolor.Zombicide.Backend.Inventories.Slots;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Characters
{
    public class BackendCharacterHandSlot : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Example: character id "c1" with Hand.Left gives the slot label "c1_left".
        /// </summary>
        private const string SLOT_LABEL_FORMAT = "{0}_{1}";

        private readonly BackendCharacterHands hands;

        private readonly BackendData backendData;

        /// <summary>
        /// Cached wrapper, reused for as long as it wraps the same weapon instance.
        /// </summary>
        private BackendCharacterWeapon item;

        #endregion

        #region Constructors

        public BackendCharacterHandSlot(BackendCharacterHands hands, Hand hand, BackendData backendData)
        {
            this.hands = hands;
            this.backendData = backendData;
            Hand = hand;
            Id = string.Format(SLOT_LABEL_FORMAT, BackendId.GetObjectId(hands.Character), hand.ToString().ToLowerInvariant());

            // Subscriptions happen only here. A service that is missing at construction is never
            // hooked, and its events are not relayed.
            if (Slots != null)
            {
                Slots.PropertyChanged += OnSlotsPropertyChanged;
            }
            var weapons = backendData != null ? backendData.Weapons as INotifyPropertyChanged : null;
            if (weapons != null)
            {
                weapons.PropertyChanged += OnWeaponsPropertyChanged;
            }
        }

        #endregion

        #region Properties

        public string Id { get; private set; }

        public Hand Hand { get; private set; }

        public ICharacterWeapon Item
        {
            get
            {
                // The right hand returns null unless the character's level stats have TwoHands
                // set. A null anywhere along that chain counts as false.
                if (Hand == Hand.Right)
                {
                    ICharacter character = hands.Character;
                    bool twoHands = character != null && character.Level != null && character.Level.Stats != null && character.Level.Stats.TwoHands;
                    if (!twoHands)
                    {
                        return null;
                    }
                }
                return UnhidedItem;
            }
        }

        /// <summary>
        /// Ignores the two-hands rule and always reports what the slot actually holds.
        /// </summary>
        public ICharacterWeapon UnhidedItem
        {
            get
            {
                IWeapon weapon = GetWeapon(GetInventoryItemId());
                if (weapon == null)
                {
                    item = null;
                }
                else if (item == null || !ReferenceEquals(item.Weapon, weapon))
                {
                    item = new BackendCharacterWeapon(weapon, hands.Character, Hand);
                }
                return item;
            }
        }

        private IBackendSlotsService Slots
        {
            get { return backendData != null && backendData.Inventory != null ? backendData.Inventory.Slots : null; }
        }

        private IBackendMutableItemsService MutableItems
        {
            get { return backendData != null && backendData.Inventory != null ? backendData.Inventory.MutableItems : null; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes a plain weapon, a character weapon (which is unwrapped), or null to empty the
        /// slot. It rejects when the services are missing or when the weapon has no inventory item.
        /// </summary>
        public IPromise SetItem(IWeapon weapon)
        {
            if (Slots == null || MutableItems == null)
            {
                return Promise.Rejected(new InvalidOperationException("Slots service is not defined"));
            }

            var characterWeapon = weapon as ICharacterWeapon;
            if (characterWeapon != null)
            {
                weapon = characterWeapon.Weapon;
            }

            string inventoryItemId = null;
            if (weapon != null)
            {
                BackendMutableItem mutableItem = MutableItems.GetMutableItemByMutableItemId(weapon.Id);
                // Only the mutable item's first inventory item id is placed in the slot.
                inventoryItemId = mutableItem != null ? mutableItem.InventoryItemIds.FirstOrDefault() : null;
                if (inventoryItemId == null)
                {
                    return Promise.Rejected(new InvalidOperationException(string.Format("Weapon {{{0}}} is not in inventory", weapon.Id)));
                }
            }

            var updates = new Dictionary<string, IDictionary<string, int>>();
            // Every item in this slot gets a negative delta equal to its count, which empties the
            // slot.
            foreach (KeyValuePair<string, int> slotItem in Slots.GetSlotInevntoryItems(Id))
            {
                AddUpdate(updates, Id, slotItem.Key, -slotItem.Value);
            }
            if (inventoryItemId != null)
            {
                foreach (KeyValuePair<string, int> itemSlot in Slots.GetInevntoryItemSlots(inventoryItemId))
                {
                    // This slot is skipped because the loop above has already emptied it.
                    if (!string.Equals(itemSlot.Key, Id))
                    {
                        AddUpdate(updates, itemSlot.Key, inventoryItemId, -itemSlot.Value);
                    }
                }
                // Example: "c1_left" holds i1 ×1 and the new item i2 sits in "c1_right" ×1. The
                // result is {c1_left: {i1: -1, i2: +1}, c1_right: {i2: -1}}. Re-equipping an item
                // already here nets 0 for it.
                AddUpdate(updates, Id, inventoryItemId, 1);
            }

            // The value from UpdateSlots is dropped, so the caller gets a plain IPromise.
            return Slots.UpdateSlots(updates).Then(r => Promise.Resolved());
        }

        /// <summary>
        /// Deltas for the same slot and item pair are summed. A missing entry starts at 0, so -1
        /// followed by +1 stores 0 instead of dropping the entry.
        /// </summary>
        private static void AddUpdate(IDictionary<string, IDictionary<string, int>> updates, string slotLabel, string inventoryItemId, int delta)
        {
            IDictionary<string, int> slotUpdates;
            if (!updates.TryGetValue(slotLabel, out slotUpdates))
            {
                slotUpdates = new Dictionary<string, int>();
                updates[slotLabel] = slotUpdates;
            }
            int current;
            slotUpdates.TryGetValue(inventoryItemId, out current);
            slotUpdates[inventoryItemId] = current + delta;
        }

        private string GetInventoryItemId()
        {
            // Entries with a count of zero or below are ignored. When several qualify, the first
            // in the service's order wins.
            return Slots != null ? Slots.GetSlotInevntoryItems(Id).Where(kv => kv.Value > 0).Select(kv => kv.Key).FirstOrDefault() : null;
        }

        private IWeapon GetWeapon(string inventoryItemId)
        {
            BackendMutableItem mutableItem = inventoryItemId != null && MutableItems != null ? MutableItems.GetMutableItemByInventoryItemId(inventoryItemId) : null;
            IWeapon weapon;
            // Weapons are keyed by mutable item id. Any missing link in the chain yields null.
            return mutableItem != null && backendData.Weapons != null && ((IDictionary<string, IWeapon>)backendData.Weapons).TryGetValue(mutableItem.Id, out weapon)
                ? weapon
                : null;
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnSlotsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The slots service names the changed slot label. Only this slot's label is relayed.
            if (e != null && string.Equals(e.PropertyName, Id))
            {
                NotifyPropertyChanged();
            }
        }

        private void OnWeaponsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string inventoryItemId = GetInventoryItemId();
            BackendMutableItem mutableItem = inventoryItemId != null && MutableItems != null ? MutableItems.GetMutableItemByInventoryItemId(inventoryItemId) : null;
            // A null or empty name means everything changed. Otherwise the change is relayed only
            // for the mutable item id of the weapon currently in this slot.
            if (e == null || string.IsNullOrEmpty(e.PropertyName) || (mutableItem != null && string.Equals(e.PropertyName, mutableItem.Id)))
            {
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The default empty name tells listeners that all properties may have changed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{{{0}}}", Id);
        }
    }
}
