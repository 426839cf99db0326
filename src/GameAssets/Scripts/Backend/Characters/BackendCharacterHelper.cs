/*
 * Unlocks survivors by adding each one's unlock item to the backend inventory through a direct
 * modification, then putting the items that change grants into the survivor's two hand slots. Both
 * public entry points read BackendData from the BackendManager singleton and reject at once when
 * it is missing. Every promise they return passes through Report, which logs a rejection without
 * swallowing it. A bundle unlocks its first character and only then its second, always with the
 * Bought reason.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace GameAssets.Scripts.Backend.Characters
{
    // Unlocks survivors without their price (bought with real money, rewarded, cheats) as buying them does: the unlock
    // item to the inventory, its weapons to its hands. The screens follow the inventory.
    public static class BackendCharacterHelper
    {
        public static IPromise UnlockCharacter(ConstantsCharacters.Character character, AmplitudeContentUnlockReason reason, bool unlockedBytAd)
        {
            // Reading Data only when the singleton exists turns a missing manager into the same
            // rejection as missing data.
            BackendData backendData = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data : null;
            if (backendData == null || backendData.Characters == null || backendData.Inventory == null)
            {
                return Report(Promise.Rejected(new InvalidOperationException("Backend is not initialized")));
            }

            ICharacter found;
            string characterId = ConstantsCharacters.GetCharacterId(character);
            // A null id is replaced so the lookup always gets a non-null key. An absent entry, or
            // one that is not a BackendCharacter, leaves null, which Unlock rejects.
            var backendCharacter = ((IDictionary<string, ICharacter>)backendData.Characters).TryGetValue(characterId ?? string.Empty, out found) ? found as BackendCharacter : null;
            return Report(Unlock(backendCharacter, backendData, reason));
        }

        public static IPromise UnlockBundle(ICharactersBundle bundle, bool unlockedBytAd)
        {
            BackendData backendData = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data : null;
            if (backendData == null || bundle == null)
            {
                return Report(Promise.Rejected(new InvalidOperationException("Backend is not initialized or bundle is not defined")));
            }

            // The second unlock starts only after the first resolves. If the first rejects, the
            // second is skipped and the rejection reaches the caller. An already owned first
            // character resolves at once, so the second is still tried.
            return Report(Unlock(bundle.FirstCharacter as BackendCharacter, backendData, AmplitudeContentUnlockReason.Bought)
                .Then(() => Unlock(bundle.SecondCharacter as BackendCharacter, backendData, AmplitudeContentUnlockReason.Bought)));
        }

        private static IPromise Unlock(BackendCharacter character, BackendData backendData, AmplitudeContentUnlockReason reason)
        {
            // A null character and a character without an unlock item share one rejection.
            if (character == null || character.UnlockItem == null)
            {
                return Promise.Rejected(new InvalidOperationException(BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(character)));
            }
            // An owned character resolves without touching the inventory, so repeating an unlock
            // changes nothing.
            if (character.IsInInventory)
            {
                return Promise.Resolved();
            }

            IBackendInventory inventory = backendData.Inventory;
            return inventory.DirectModification.AddToInventory(character.UnlockItem.Id)
                .Then(changes =>
                {
                    Debug.Log(string.Format("[DB][Characters] {0} unlocked ({1})", character, reason));

                    // The weapons the survivor brings go to its hands
                    var hands = (IBackendCharacterHands)character.Hands;
                    // Order matters: the first qualifying item goes to the left hand, the second
                    // to the right.
                    var slotIds = new[] { hands.LeftHand.Id, hands.RightHand.Id };
                    // Only items whose count rose and that have a mutable item entry count as hand
                    // items. The order of the change list decides which hand each one gets.
                    string[] weaponItemIds = changes.CountChanges
                        .Where(change => change.Delta > 0 && change.InventoryItem != null)
                        .Select(change => change.InventoryItem.Id)
                        .Where(id => inventory.MutableItems.GetMutableItemByInventoryItemId(id) != null)
                        .ToArray();

                    var slotsUpdates = new Dictionary<string, IDictionary<string, int>>();
                    // At most two items are placed. With three items the third is left out; with
                    // one, only the left hand is updated; with none, an empty update is still
                    // sent.
                    for (int i = 0; i < weaponItemIds.Length && i < slotIds.Length; i++)
                    {
                        slotsUpdates[slotIds[i]] = new Dictionary<string, int> { { weaponItemIds[i], 1 } };
                    }
                    // The slot update's result is discarded so callers get a plain IPromise.
                    return inventory.Slots.UpdateSlots(slotsUpdates).Then(r => Promise.Resolved());
                });
        }

        private static IPromise Report(IPromise promise)
        {
            // Catch only logs. The original promise is returned, so callers still see the
            // rejection and can handle it themselves.
            promise.Catch(e => Debug.LogError(string.Format("[DB][Characters] Unlocking failed with Error = {0}", e)));
            return promise;
        }
    }
}
