/*
 * Brings the inventory in line for characters in two phases. First, any character that holds its
 * level, its rank or its unlock item gets the first level and first rank it lacks, added in one
 * batch. Second, characters whose unlock item is held and whose hands are both empty have the
 * weapons that item adds, and that sit in no slot, put into their hands. Initialize chains the
 * phases into one promise. IsInitialized turns true only when both phases succeed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Normalizers
{
    // Survivors the profile template gives get what unlocking gives: first level and rank, the unlock item's weapons in hand.
    public class BackendCharactersNormalizer : IInitializable
    {
        /// <summary>
        /// The flags are combined so that one count query covers all three kinds, and an item
        /// counts as held when that total is above zero.
        /// </summary>
        private const BackendInventoryItemCountType HELD_COUNT_TYPES = BackendInventoryItemCountType.Free | BackendInventoryItemCountType.Blocked | BackendInventoryItemCountType.Upgraded;

        private readonly BackendData backendData;

        public BackendCharactersNormalizer(BackendData backendData)
        {
            this.backendData = backendData;
        }

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            // The flag is reset first, so callers see false while a run is pending or after a run
            // fails.
            this.IsInitialized = false;
            IPromise promise;

            // Without characters or an inventory there is nothing to normalize against, so the
            // promise rejects at once.
            if (this.backendData == null || this.backendData.Characters == null || this.backendData.Inventory == null)
            {
                promise = Promise.Rejected(new InvalidOperationException("DB is not defined"));
            }
            else
            {
                // Missing entries from all characters are gathered before anything is written, so
                // the inventory receives one addition and not one per character.
                var missingItems = new List<KeyValuePair<string, uint>>();
                foreach (ICharacter character in ((IBackendCatalogGeneric<ICharacter>)this.backendData.Characters).Values)
                {
                    missingItems.AddRange(this.GetMissingItems(character));
                }

                // Weapons are equipped only after the addition resolves. The addition's result is
                // dropped so that both branches yield a plain promise, and a rejected addition
                // skips equipping.
                promise = (missingItems.Count == 0
                    ? Promise.Resolved()
                    : this.backendData.Inventory.DirectModification.AddToInventory(missingItems).Then(r => Promise.Resolved()))
                    .Then(() => this.EquipBroughtWeapons());
            }

            // Logging and the flag hang off a side branch. The chained promise itself is returned,
            // so callers still receive any rejection.
            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Normalizers][Characters] Normalizing failed with Error = {0}", e));
            });
            return promise;
        }

        /// <summary>
        /// Yields at most two entries, each with a count of one. Example: the unlock item is held,
        /// no level from [L1, L2] is held, and rank R1 is held, so the only entry is (L1, 1). A
        /// character that holds none of the three yields nothing.
        /// </summary>
        private IEnumerable<KeyValuePair<string, uint>> GetMissingItems(ICharacter character)
        {
            // If the level or rank does not implement the updatable interface, that side gets an
            // empty id list and so contributes no entry.
            var levels = character.Level as ICharacterLevelUpdatable;
            var ranks = character.Rank as ICharacterRankUpdatable;
            IList<string> levelsIds = levels != null && levels.AllUpdates != null ? levels.AllUpdates.Where(update => update != null).Select(update => update.Id).ToList() : new List<string>();
            IList<string> ranksIds = ranks != null && ranks.AllUpdates != null ? ranks.AllUpdates.Where(update => update != null).Select(update => update.Id).ToList() : new List<string>();
            var backendCharacter = character as BackendCharacter;
            // Only BackendCharacter exposes an unlock item. Other types get null, which IsHeld
            // reports as not held.
            string unlockId = backendCharacter != null && backendCharacter.UnlockItem != null ? backendCharacter.UnlockItem.Id : null;

            bool isLevelHeld = levelsIds.Any(this.IsHeld);
            bool isRankHeld = ranksIds.Any(this.IsHeld);
            if (!isLevelHeld && !isRankHeld && !this.IsHeld(unlockId))
            {
                yield break;
            }

            // The entry added is the first id in AllUpdates order, after null updates have been
            // skipped.
            if (!isLevelHeld && levelsIds.Count != 0)
            {
                yield return new KeyValuePair<string, uint>(levelsIds[0], 1);
            }
            if (!isRankHeld && ranksIds.Count != 0)
            {
                yield return new KeyValuePair<string, uint>(ranksIds[0], 1);
            }
        }

        /// <summary>
        /// Builds one map from hand slot id to a single weapon item with a count of one, then sends
        /// the whole map in one UpdateSlots call. When no hand needs filling, nothing is sent.
        /// </summary>
        private IPromise EquipBroughtWeapons()
        {
            IBackendInventory inventory = this.backendData.Inventory;
            var slotsUpdates = new Dictionary<string, IDictionary<string, int>>();
            foreach (BackendCharacter character in ((IBackendCatalogGeneric<ICharacter>)this.backendData.Characters).Values.OfType<BackendCharacter>())
            {
                // Hands must be the backend hands type, because the explicit cast throws for any
                // other type.
                var hands = (IBackendCharacterHands)character.Hands;
                IBackendInventoryCatalogItem unlockItem;
                // A character is skipped if its unlock item is missing or not held, if either hand
                // already shows an item, or if the unlock item is not in the inventory catalog.
                if (character.UnlockItem == null || !this.IsHeld(character.UnlockItem.Id) || hands.LeftHand.UnhidedItem != null || hands.RightHand.UnhidedItem != null
                    || !((IDictionary<string, IBackendInventoryCatalogItem>)inventory.Catalog).TryGetValue(character.UnlockItem.Id, out unlockItem))
                {
                    continue;
                }

                // The weapons the unlock item brought that no hand holds yet
                var slotIds = new[] { hands.LeftHand.Id, hands.RightHand.Id };
                // Picks the inventory items whose label the unlock item adds, that are mutable
                // items, that sit in no slot, and that are not already queued for an earlier
                // character in this pass, so one weapon never goes to two characters.
                string[] weaponItemIds = inventory.Values
                    .Where(item => unlockItem.AddedItems.Any(added => added.ItemLabel == item.Label) && inventory.MutableItems.GetMutableItemByInventoryItemId(item.Id) != null)
                    .Where(item => inventory.Slots.GetCountInSlots(item.Id) == 0 && !slotsUpdates.Values.Any(slot => slot.ContainsKey(item.Id)))
                    .Select(item => item.Id)
                    .ToArray();
                // Weapons fill the left hand first, then the right. For example, weapons [a, b, c]
                // give left = a and right = b, with c left over, while a single weapon leaves the
                // right hand empty.
                for (int i = 0; i < weaponItemIds.Length && i < slotIds.Length; i++)
                {
                    slotsUpdates[slotIds[i]] = new Dictionary<string, int> { { weaponItemIds[i], 1 } };
                }
            }
            return slotsUpdates.Count == 0 ? Promise.Resolved() : inventory.Slots.UpdateSlots(slotsUpdates).Then(r => Promise.Resolved());
        }

        /// <summary>
        /// A null or empty label is never held, which also covers characters that have no unlock
        /// item.
        /// </summary>
        private bool IsHeld(string label)
        {
            return !string.IsNullOrEmpty(label) && this.backendData.Inventory.GetCatalogItemCount(label, HELD_COUNT_TYPES, BackendInventoryItemCountState.User) > 0;
        }
    }
}
