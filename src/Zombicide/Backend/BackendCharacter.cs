/*
 * Wraps one character record from the backend data as a tradable, buyable entity. Its level, rank,
 * hands and static info are built from the same source dictionary, while its class and currency
 * are looked up by id in shared backend collections. Buying is delegated to the unlock item and
 * then places newly gained mutable items into the left and right hand slots. Changes from level,
 * rank, hands, the unlock item and this character's currency in the inventory are re-raised as one
 * PropertyChanged with an empty property name, so listeners refresh the whole character. A
 * per-character progress parameter can force the in-inventory answer whatever the inventory holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using RSG;

namespace Selrolor.Zombicide.Backend
{
    public class BackendCharacter : BackendEntity, IBackendCharacter, ITradable, IBuyable
    {
        private const string PARAMETERS_KEY_FOR_IN_INVENTORY_OVERRIDE = "in_inventory";

        private const string PROPERTY_KEY_FOR_CURRENCY = "currency";
        private const string PROPERTY_KEY_FOR_UNLOCK = "unlock";
        private const string PROPERTY_KEY_FOR_CLASS = "class";

        private const string ITEM_LABEL_FORMAT_FOR_UNLOCK = "cu_{0}";
       
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Read once from the character's progress parameters; when it has a value, IsInInventory
        /// returns it instead of counting inventory items.
        /// </summary>
        private readonly bool? inInventoryOverride;

        private string classId = string.Empty;

        private Generic.BackendLazyLink<Types.ICurrency> currencyLazyLink;
        private BackendTradableItem unlockItem;
        private Inventories.IBackendInventory inventory;
        private BackendData backendData;
        /// <summary>
        /// Last known two-handed state from the level stats; it is only ever set to true, so the
        /// right-hand weapon is notified on the first switch to two-handed and not again.
        /// </summary>
        private bool twoHands;

        /// <summary>
        /// Level is assigned before GetTwoHands and before the rank object, which takes Level as an
        /// input, so both see the built level rather than null.
        /// </summary>
        public BackendCharacter(IDictionary<string, object> source, BackendData backendData, BackendCharacterRankRelations characterRankRelations) : base(source)
        {
            this.inventory = backendData.Inventory;
            this.backendData = backendData;
            // The base constructor has already read the id from source, which is why the progress
            // lookup can use it here.
            this.inInventoryOverride = BackendHelpers.GetBoolSafely(Parameters.GetCharacterProgress(((Types.IId) this).Id), PARAMETERS_KEY_FOR_IN_INVENTORY_OVERRIDE);
            var backendCharacterLevelUpdatable = new BackendCharacterLevelUpdatable(source, backendData);
            backendCharacterLevelUpdatable.PropertyChanged += OnTradingPropertyChanged;
            Level = backendCharacterLevelUpdatable;
            var backendCharacterHands = new BackendCharacterHands(this, backendData);
            backendCharacterHands.PropertyChanged += OnHandsPropertyChanged;
            Hands = backendCharacterHands;
            twoHands = GetTwoHands();
            classId = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_CLASS);
            var backendCharacterRankUpdatable = new BackendCharacterRankUpdatable(source, backendData, Level, characterRankRelations);
            backendCharacterRankUpdatable.PropertyChanged += OnTradingPropertyChanged;
            Rank = backendCharacterRankUpdatable;
            StaticInfo = new BackendCharacterStaticInfo(source, backendData);
            this.currencyLazyLink = new Generic.BackendLazyLink<Types.ICurrency>(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_CURRENCY), backendData.Currencies, null);
            if (this.inventory != null)
            {
                // The inventory reports every kind of change here; OnCurrencyPropertyChanged keeps
                // only those named after this character's currency id.
                this.inventory.PropertyChanged += OnCurrencyPropertyChanged;
            }
         
            // An unlock id missing from the resources leaves unlockItem null, which makes Buy
            // reject and the price, state and possibility queries report null or unavailable.
            var str = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_UNLOCK);
            var resource = BackendHelpers.GetValueSafely(backendData.Resources, str, null);
            this.unlockItem = resource != null ? new BackendTradableItem(resource, backendData) : null;
            if (this.unlockItem != null)
            {
                this.unlockItem.PropertyChanged += OnTradingPropertyChanged;
            }
        }

        public bool IsInInventory
        {
            get
            {
                // The override wins even when it is false.
                if (inInventoryOverride.HasValue)
                {
                    return (bool) inInventoryOverride;
                }

                // Counts both free and blocked copies of the level's catalog item in the user's
                // inventory, so one copy in either state is enough.
                return Level != null && inventory.GetCatalogItemCount(((Types.IId) Level).Id, BackendInventoryItemCountType.Free | BackendInventoryItemCountType.Blocked, BackendInventoryItemCountState.User) > 0;
            }
        }

        public bool IsTeamMember
        {
            get { return ((ICollection<ICharacter>)backendData.Team.Members).Contains(this); }
        }

        public IClass Class
        {
            get
            {
                IClass result;
                // An empty or unknown class id yields null instead of throwing.
                return ((IDictionary<string, IClass>)backendData.Classes).TryGetValue(classId, out result) ? result : null;
            }
            private set{ }
                
        }

        public Types.ICurrency Currency
        {
            get { return currencyLazyLink.Value; }
        }

        public ICharacterStaticInfo StaticInfo { get; private set; }

        public ICharacterLevel Level { get; private set; }

        public ICharacterHands Hands { get; private set; }

        public ICharacterRank Rank { get; private set; }

        public BackendTradableItem UnlockItem
        {
            get { return unlockItem; }
        }

        /// <summary>
        /// The returned promise resolves with the trade's inventory changes only after the hand
        /// slots are updated; a failure in either step rejects it.
        /// </summary>
        public IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular)
        {
            if (unlockItem == null)
            {
                return RSG.Promise<IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(this)));
            }

            // Keeps ids of items whose count went up and that the inventory also knows as mutable
            // items; other gained items are not placed in hands.
            return unlockItem.Buy(mode).Then(inventoryOperation =>
            {
                // Get inventory items updated id collection
                var inventoryItemIds = inventoryOperation.CountChanges.Where(countChange => countChange.Delta > 0).Select(countChange => countChange.InventoryItem.Id).Where(inventoryItemId => inventory.MutableItems.GetMutableItemByInventoryItemId(inventoryItemId) != null);

                // Get character hands ids
                var characterHandIds = new List<string>{((Zombicide.Backend.Characters.IBackendCharacterHands) Hands).LeftHand.Id, ((Zombicide.Backend.Characters.IBackendCharacterHands) Hands).RightHand.Id};
                
                // Fill new character slot ids collection
                var newCharacterSlotIds = new Dictionary<string, IDictionary<string, int>>();

                // Pairs items with hands in order, left first: one gained item fills only the left
                // hand, two fill both, and a third or later item is dropped because the hand list
                // runs out.
                var iterator = inventoryItemIds.GetEnumerator();
                var enumerator = characterHandIds.GetEnumerator();
                while (iterator.MoveNext() && enumerator.MoveNext())
                {
                    var slotId = enumerator.Current;

                    var inventoryItemId = iterator.Current;
                    // Each hand slot is mapped to its item id with a count of 1.
                    var slotOperationMap = new Dictionary<string, int>{{inventoryItemId, 1}};

                    newCharacterSlotIds.Add(slotId, slotOperationMap);
                }

                // Update character hands
                return inventory.Slots.UpdateSlots(newCharacterSlotIds).Then(r => RSG.Promise<IBackendInventoryChanges>.Resolved(inventoryOperation));
            });
        }

        public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular)
        {
            return unlockItem != null ? unlockItem.GetBuyPrice(mode) : null;
        }

        public TradeState GetBuyState()
        {
            // An owned character reports Done with the unlock item's id and 0, whatever the unlock
            // item would report; otherwise the unlock item's own state is used.
            return unlockItem != null ? IsInInventory ? new TradeState(TradeStatus.Done, unlockItem.Id, 0) : unlockItem.GetBuyState() : TradeState.unavailable;
        }

        public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
        {
            return unlockItem != null ? unlockItem.GetBuyPossibilityState(mode) : TradePossibilityState.unavailable;
        }

        private bool GetTwoHands()
        {
            // A missing level or missing stats counts as one-handed.
            return Level != null && Level.Stats != null && Level.Stats.TwoHands;
        }

        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void OnCurrencyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Only the inventory change whose property name equals the currency id matters;
            // changes named after any other currency are ignored.
            if (!string.Equals(currencyLazyLink.Id, e.PropertyName))
            {
                return;
            }

            NotifyPropertyChanged();
        }

        /// <summary>
        /// Always re-raises the change first; then, only on a switch from one-handed to two-handed,
        /// also raises the right-hand weapon's own PropertyChanged.
        /// </summary>
        private void OnHandsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged();
            var twoHands = GetTwoHands();
            if (twoHands && !this.twoHands)
            {
                this.twoHands = true;

                var backendHands = this.Hands as Characters.IBackendCharacterHands;

                // Only a BackendWeapon in the right hand's unhidden item is notified; a null hand
                // item or another weapon type is skipped.
                var weapon = backendHands != null && backendHands.RightHand.UnhidedItem != null ? backendHands.RightHand.UnhidedItem.Weapon as BackendWeapon : null;

                if (weapon != null)
                {
                    weapon.NotifyPropertyChanged();
                }
            }
        }

        private void OnTradingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged();
        }
    }
}
