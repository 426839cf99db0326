/*
 * Tracks where one mutable weapon stands in its chain of purchasable level updates and routes
 * upgrades and sales to the right update. The constructor builds the update array from the
 * source's levels list. It then finds the current update, which is the highest one already bought
 * or blocked or the one matching an explicit id, and the next one above it. Finally it computes
 * the allowed level range from the stored initial level and the rarity limit. When the next update
 * raises PropertyChanged, the state is rescanned and this object raises its own PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using RSG;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;

namespace Selrolor.Zombicide.Backend
{
	public class BackendWeaponLevelUpdatable : IWeaponLevelUpdatable, INotifyPropertyChanged
	{
		private const string PROPERTY_KEY_FOR_RARITY = "rarity";
		private const string PROPERTY_KEY_FOR_LEVELS = "levels";
		private const string PROPPERTY_KEY_FOR_INITIAL_LEVEL = "initial_level";
		public const string ITEM_LABEL_FORMAT_FOR_UPDATES = "wl_{0}_{1}";
	
		
		/// <summary>
		/// Key for the number of update slots; it sizes allUpdates, and negative values count as 0.
		/// </summary>
		public const string PROPPERTY_KEY_FOR_UPDATES_COUNT = "max_level";


		private readonly BackendInventory inventory;
		private readonly BackendMutableItem mutableItem;

		private readonly IWeaponLevelUpdate[] allUpdates;
        private IWeaponLevelUpdate currentUpdate;
		private IWeaponLevelUpdate nextUpdate;


        public event PropertyChangedEventHandler PropertyChanged;
		
		
        public BackendWeaponLevelUpdatable(IDictionary<string, object> source, BackendMutableItem mutableItem, BackendData backendData)
            : this(source, mutableItem, backendData, null
        ) {}

        
        public BackendWeaponLevelUpdatable(IDictionary<string, object> source, BackendMutableItem mutableItem, BackendData backendData, string currentUpdateIdOverride)
		{
			inventory = backendData?.Inventory;
			this.mutableItem = mutableItem;
			
			var expectedUpdatesCount = Mathf.Max(BackendHelpers.GetIntSafely(source, PROPPERTY_KEY_FOR_UPDATES_COUNT) ?? 0, 0);
			
			var updatesSource = BackendHelpers.GetListSafely(source, PROPERTY_KEY_FOR_LEVELS);
			
			allUpdates = new IWeaponLevelUpdate[expectedUpdatesCount];
			if (backendData != null)
			{
				// Fills slots from last to first. A slot stays null when its entry or the resource
				// named by its label is missing, and with no backendData every slot stays null.
				for (var updateIdx = expectedUpdatesCount - 1; updateIdx >= 0; updateIdx--)
				{
					var updateSource = (IDictionary<string, object>)updatesSource[updateIdx];
					var label = BackendHelpers.GetStringSafely(updateSource, "label");
					var resource = BackendHelpers.GetValueSafely(Tools.Singleton<BackendManager>.Instance.Data.Resources, label);
					
					if (updateSource != null && resource != null)
					{
						allUpdates[updateIdx] = new BackendWeaponLevelUpdate(updateSource, resource, this.mutableItem, backendData);
					}
				}
			}
			
			
			ReinitializeUpdatesState(currentUpdateIdOverride);

			
			// Number is the current update's number, set by ReinitializeUpdatesState just above,
			// so that call must come first.
			var updateNumber = Number;
			int initialLevel = updateNumber;
			var firstUpdateNumber = allUpdates.Length > 0 ? allUpdates[0]?.Number ?? 0 : 0;
			var maximumUpdateNumber = allUpdates.Length > 0 ? allUpdates[allUpdates.Length - 1]?.Number ?? 0 : 0;
			
			if (this.mutableItem != null)
			{
				IsInitialized = this.mutableItem.Properties.ContainsKey(PROPPERTY_KEY_FOR_INITIAL_LEVEL);
				initialLevel = BackendHelpers.GetIntSafely(this.mutableItem.Properties, PROPPERTY_KEY_FOR_INITIAL_LEVEL) ?? initialLevel;
				// Clamps the stored initial level into the first..last update numbers: with
				// updates 1..10, a stored 0 becomes 1 and 14 becomes 10. Without the key, the
				// current number is used.
				initialLevel = Mathf.Min(Mathf.Max(initialLevel, firstUpdateNumber), maximumUpdateNumber);
			}
			else
			{
				IsInitialized = true;
			}


			var settings = backendData?.Weapons.Settings;
			var rarity = BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_RARITY) ?? string.Empty;
			// Without a rarity limit the span equals the current number. Example: initial level 3,
			// rarity limit 4 and last update 10 give LastLevel 7.
			int limitedUpdatesCount = updateNumber;
			if (settings?.LevelLimitations != null && settings.LevelLimitations.TryGetValue(rarity, out var rarityLimit))
				limitedUpdatesCount = rarityLimit;
			UpdateRange = new WeaponLevelUpdateRange
			{
				FirstLevel = initialLevel,
				LastLevel = Mathf.Min(initialLevel + limitedUpdatesCount, maximumUpdateNumber)
			};
		}


		
		public WeaponLevelUpdateRange UpdateRange { get; private set; }
		
		public string Id => currentUpdate?.Id;
		public IDictionary<string, object> Properties => currentUpdate?.Properties;
		
		public bool IsInitialized { get; private set; }

		
		/// <summary>
		/// Stores FirstLevel as the mutable item's initial_level on the server. IsInitialized is
		/// false while this is pending and becomes true only on success; a failure is logged, and
		/// the same rejected promise is returned to the caller.
		/// </summary>
		public IPromise Initialize()
        {
			IPromise promise = null;
			IsInitialized = false;
			
			if (promise == null && mutableItem == null)
				promise = Promise.Rejected(new InvalidOperationException("Mutable item is not defined"));
			
			if (promise == null && (inventory == null || inventory.MutableItems == null))
				promise = Promise.Rejected(new InvalidOperationException("Mutable items service is not defined"));
			
			if (promise == null)
			{
				promise = inventory.MutableItems.UpdateProperties(mutableItem.Id, PROPPERTY_KEY_FOR_INITIAL_LEVEL, UpdateRange.FirstLevel)
					.Then(r => Promise.Resolved());
			}
			
			promise.Then(
				() => IsInitialized = true,
				e =>
				{
					Debug.LogError($"[DB][Weapons] Initializing of {mutableItem} failed with Error = {e}");
				}
			);
			
			return promise;
        }
		
		
        public int Number => currentUpdate?.Number ?? 0;

        public IWeaponLevelStats Stats => currentUpdate?.Stats;

        public int BuildingLevel => currentUpdate?.BuildingLevel ?? 0;
        
        /// <summary>
        /// Reports the range's first level, not a value of the current update.
        /// </summary>
        public int CharacterLevel => UpdateRange.FirstLevel;


		public IList<IWeaponLevelUpdate> AllUpdates => allUpdates;

        public IWeaponLevelUpdate CurrentUpdate => currentUpdate;

		/// <summary>
		/// Hides the next update once it goes past LastLevel; GetUpdatePrice and Update read the
		/// field directly.
		/// </summary>
		public IWeaponLevelUpdate NextUpdate => nextUpdate != null && nextUpdate.Number <= UpdateRange.LastLevel ? nextUpdate : null;
        public IPrice GetUpdatePrice(TradeMode mode = TradeMode.Regular)
        {
            return nextUpdate?.GetBuyPrice(mode);
        }

        public TradeState GetUpdateState()
        {
            var state = nextUpdate?.GetBuyState() ?? TradeState.unavailable;
            // Even a buyable next update is shown as Unavailable once the current number reaches
            // LastLevel, for example current 7 with LastLevel 7.
            if (state.Status != TradeStatus.Unavailable)
			{
				if (currentUpdate.Number >= UpdateRange.LastLevel)
					state.Status = TradeStatus.Unavailable;
			}
			
			return state;
        }
		
		public TradePossibilityState GetUpdatePossibilityState(TradeMode mode)
        {
            return NextUpdate?.GetBuyPossibilityState(mode) ?? TradePossibilityState.unavailable;
        }

        public IPromise<Inventories.IBackendInventoryChanges> Update(TradeMode mode = TradeMode.Regular)
        {
			return nextUpdate?.Buy(mode) ?? Promise<Inventories.IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUpdateNotDefinedMsg(this)));
        }

        
		protected void OnNextUpdatePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ReinitializeUpdatesState();
			NotifyPropertyChanged();
		}
		
		
		/// <summary>
		/// Scans from the top slot down, shifting the previously visited slot into nextUpdate at
		/// each step. Example with buy states Done, Done, Available, Available: slots 3 and 2 pass,
		/// and slot 1 is Done, so current is slot 1 and next is slot 2. With an override the scan
		/// stops at the matching Id instead. If nothing stops it, current ends as slot 0 and next
		/// as slot 1.
		/// </summary>
		private void ReinitializeUpdatesState(string currentUpdateIdOverride = null)
		{
			// Unsubscribing before the rescan keeps the handler attached only to the newly chosen
			// next update.
			if (nextUpdate != null)
			{
				nextUpdate.PropertyChanged -= OnNextUpdatePropertyChanged;
			}
			nextUpdate = null;
			currentUpdate = null;
			
			bool useOverride = !string.IsNullOrEmpty(currentUpdateIdOverride);
			for (int updateIdx = allUpdates.Length - 1; updateIdx >= 0; updateIdx--)
			{
				nextUpdate = currentUpdate;
				currentUpdate = allUpdates[updateIdx];

				if (useOverride)
				{
					if (string.Equals(currentUpdate?.Id, currentUpdateIdOverride))
						break;
				}
				else
				{
					var status = currentUpdate?.GetBuyState().Status ?? TradeStatus.Unavailable;
					if (status == TradeStatus.Done || status == TradeStatus.Blocked) break;
				}
			}
			
			if (nextUpdate != null)
			{
				nextUpdate.PropertyChanged += OnNextUpdatePropertyChanged;
			}
		}

        
        /// <summary>
        /// Selling acts on the current update; with none, the sell members return null, unavailable
        /// or a rejected promise.
        /// </summary>
        public IPrice GetSellPrice(TradeMode mode = TradeMode.Regular)
        {
            return currentUpdate?.GetSellPrice(mode);
        }

        public TradeState GetSellState()
        {
            return currentUpdate?.GetSellState() ?? TradeState.unavailable;
        }

        public TradePossibilityState GetSellPossibilityState(TradeMode mode)
        {
            return currentUpdate?.GetSellPossibilityState(mode) ?? TradePossibilityState.unavailable;
        }

        public IPromise<Inventories.IBackendInventoryChanges> Sell(TradeMode mode = TradeMode.Regular)
        {
			return currentUpdate?.Sell(mode) ?? Promise<Inventories.IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUpdateNotDefinedMsg(this)));
        }



		
		/// <summary>
		/// An empty property name signals that every property may have changed.
		/// </summary>
		private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
		

		public override string ToString()
		{
			return $"{{{Id}}}";
		}
	}
}
