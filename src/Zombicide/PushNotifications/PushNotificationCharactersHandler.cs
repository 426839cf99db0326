/*
 * Mirrors character upgrade timers into one push notification. All characters share a single
 * alias, so at most one is tracked in pushedCharacterId. A full RefreshPushes rescan and
 * per-character PropertyChanged events, whose PropertyName is a character id, both go through
 * RefreshCharacter. Initialize subscribes once the backend catalog exists, and Dispose
 * unsubscribes.
 */
using System;
using System.ComponentModel;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.PushNotifications {
    public class PushNotificationCharactersHandler : PushNotificationHandler {
        private const string PUSH_ALIAS_ID = "character_upgrade";
        private const string PUSH_MESSAGE_LOC_ID = "lo_og_push_notifications_characters";

        private IBackendCharactersCatalog characters;
        private string pushedCharacterId;

        public override void Initialize() {
            base.Initialize();

            characters = Singleton<BackendManager>.Instance.Data.Characters;
            if (characters == null) {
                return;
            }
            characters.PropertyChanged += CharacterPropertyChanged;
        }

        public override void RefreshPushes() {
            if (characters == null) {
                return;
            }

            // Resetting to empty makes each Pending character found in the scan register again
            // under the shared alias.
            pushedCharacterId = string.Empty;

            var hasFutureUpdate = false;
            foreach (var character in characters.Values) {
                hasFutureUpdate = RefreshCharacter(character) || hasFutureUpdate;
            }

            // The alias is unregistered only when no character registered or withdrew a push
            // during the scan.
            if (!hasFutureUpdate) {
                pushNotificationService.UnregisterNotification(PUSH_ALIAS_ID);
            }
        }

        public override void Dispose() {
            base.Dispose();
            if (characters == null) {
                return;
            }
            characters.PropertyChanged -= CharacterPropertyChanged;
        }

        private void CharacterPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e == null) {
                return;
            }
            var characterId = e.PropertyName;
            if (string.IsNullOrEmpty(characterId)) {
                return;
            }
            var character = characters.GetValueSafely(characterId, (ICharacter)null);
            RefreshCharacter(character);
        }

        private bool RefreshCharacter(ICharacter character) {
            if (character == null) {
                return false;
            }
            var characterId = character.Id;
            var characterLevelUpdatable = character.Level as ICharacterLevelUpdatable;
            // Characters without an updatable level are treated as unavailable.
            var tradeState = characterLevelUpdatable != null ? characterLevelUpdatable.GetUpdateState() : TradeState.unavailable;

            // The tracked character is no longer Pending: withdraw the push and reset the tracked
            // id to empty.
            if (characterId == pushedCharacterId && tradeState.Status != TradeStatus.Pending) {
                pushedCharacterId = string.Empty;
                pushNotificationService.UnregisterNotification(PUSH_ALIAS_ID);
                return true;
            }

            // Example: with pushedCharacterId empty and character c1 Pending with ten minutes
            // left, this registers with that delay, tracks c1 and returns true; a later event for
            // c1 while it is still Pending hits neither branch and returns false.
            if (characterId != pushedCharacterId && tradeState.Status == TradeStatus.Pending) {
                pushedCharacterId = characterId;
                pushNotificationService.RegisterNotification(PUSH_ALIAS_ID, String.Format(LocalizationManager.Localize(PUSH_MESSAGE_LOC_ID), character.StaticInfo.Name), tradeState.RemainTime);
                return true;
            }

            return false;
        }
    }
}
