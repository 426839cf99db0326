/*
 * Counts, for a notification bubble, the characters in the catalog with something the player can
 * do now. That is either a buy that is available and affordable, or, for owned characters, a level
 * or rank update that is affordable and meets its requirements. Install registers each character's
 * level and rank and the training ground's level as senders, and subscribes to inventory changes.
 * A change to a currency item triggers Refresh. Uninstall removes all senders and the inventory
 * handler.
 */
using System.Linq;
using Selrolor.Resources;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Characters
{
    public class UICharactersUpdatesCountView : UINotificationBubbleView<IBackendCharactersCatalog>
    {
        /// <summary>
        /// When set, only characters whose class equals _class are counted.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool _filterByClass;
        [UnityEngine.SerializeField]
        private ConstantsClasses.Classes _class;

        /// <summary>
        /// Each character adds at most one, because every match continues to the next character.
        /// For example, an owned character with both a possible level update and a possible rank
        /// update counts once, since the level match continues before rank is checked.
        /// </summary>
        protected override int GetNotificationNumber()
        {
            int result = 0;

            if (this.Data == null)
                return result;

            var characters = this.Data.Values.ToArray();

            foreach (var character in characters)
            {
                if (_filterByClass && character.StaticInfo.Class.Class != _class)
                {
                    continue;
                }

                // The buy check comes first. A character that is not buyable, not available or not
                // affordable falls through to the update checks.
                if (character is IBuyable buyable)
                {
                    if (buyable.GetBuyState().Status == TradeStatus.Available)
                    {
                        if (buyable.GetBuyPossibilityState(TradeMode.Regular).IsFundsAvailable)
                        {
                            ++result;

                            continue;
                        }
                    }
                }

                // Only characters in the inventory can count for level or rank updates.
                if (!(character as BackendCharacter).IsInInventory)
                    continue;

                if (!(character.Level is ICharacterLevelUpdatable updatableLevel))
                    continue;

                var levelPossibilityState = updatableLevel.GetUpdatePossibilityState(TradeMode.Regular);

                if (levelPossibilityState.IsFundsAvailable && levelPossibilityState.IsSatisfiesRequirements)
                {
                    ++result;

                    continue;
                }

                // Rank is looked at only when the level is updatable but its update is not
                // possible. A character whose level is not updatable was already skipped above.
                if (!(character.Rank is ICharacterRankUpdatable updatableRank))
                    continue;

                var rankPossibilityState = updatableRank.GetUpdatePossibilityState(TradeMode.Regular);

                if (rankPossibilityState.IsFundsAvailable && rankPossibilityState.IsSatisfiesRequirements)
                {
                    ++result;
                }
            }

            return result;
        }

        protected override void OnInstall(IBackendCharactersCatalog value)
        {
            base.OnInstall(value);

            if (value == null)
                return;

            var characters = value.Values;

            foreach (var character in characters)
            {
                if (character == null)
                    continue;

                // Level and rank are registered for every non-null character, whether or not it
                // passes the class filter.
                AddSender(character.Level);
                AddSender(character.Rank);
            }

            var backend = Singleton<BackendManager>.Instance;

            // The training ground's level is registered only when the backend and that building
            // both exist.
            string trainingGround_id = ConstantsBuildings.GetBuildingId(ConstantsBuildings.Building.training_ground);

            var trainingGround = backend != null ? backend.Data.Buildings.GetValueSafely(trainingGround_id) : null;

            if (trainingGround != null)
            {
                AddSender(trainingGround.Level);
            }

            var inventroy = backend != null ? backend.Data.Inventory : null;

            if (inventroy != null)
            {
                inventroy.InventoryChanged += this.OnInventoryChanged;
            }
        }

        protected override void OnUninstall(IBackendCharactersCatalog value)
        {
            base.OnUninstall(value);

            if (value == null)
                return;

            // Removes every sender added on install, the training ground level included.
            RemoveAllSenders();

            var backend = Singleton<BackendManager>.Instance;

            var inventroy = backend != null ? backend.Data.Inventory : null;

            if (inventroy != null)
            {
                inventroy.InventoryChanged -= this.OnInventoryChanged;
            }
        }

        /// <summary>
        /// At most one Refresh per batch: the loop stops at the first changed item whose catalog id
        /// is a known currency.
        /// </summary>
        private void OnInventoryChanged(IBackendInventoryChanges changes)
        {
            var backend = Singleton<BackendManager>.Instance;

            if (null == backend)
                return;

            foreach (var change in changes)
            {
                var affectedCurrency = backend.Data.Currencies.GetValueSafely(change.CatalogItem.Id);

                if (affectedCurrency != null)
                {
                    Refresh();

                    break;
                }
            }
        }
    }
}
