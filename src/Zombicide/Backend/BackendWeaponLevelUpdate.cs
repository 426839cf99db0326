/*
 * Exposes one weapon level as something the player can buy or sell, on top of the level data from
 * BackendWeaponLevel. Every trade query and action goes to the BackendTradableItem built in the
 * constructor. When no item is present, queries report unavailable or a null price, and trades
 * return a rejected promise. When a buy or sell resolves, PropertyChanged is raised so bound views
 * re-read the level's state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Generic;
using RSG;
using Selrolor.Zombicide.Backend.Weapons;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Spreadsheets;
using UnityEngine;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;
using Selrolor.Resources;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.Services;

namespace Selrolor.Zombicide.Backend
{
	public class BackendWeaponLevelUpdate : BackendWeaponLevel, IWeaponLevelUpdate
	{
		public const ConstantsBuildings.Building RELATED_BUILDING = ConstantsBuildings.Building.workshop;

		private readonly BackendTradableItem updateItem;

		public BackendWeaponLevelUpdate(IDictionary<string, object> source, BaseResource serverTradableResource, BackendMutableItem mutableItem, BackendData backendData) : base(source, backendData)
		{
			// The item gets the shared inventory when backendData is present and null otherwise,
			// so trades can still be built without backend data.
			updateItem = new BackendTradableItem(serverTradableResource, mutableItem, backendData != null ? backendData.Inventory : null);
		}

		#region Buy

		/// <summary>
		/// The notification runs only after the trade's promise resolves; a rejected trade skips
		/// it, and the rejection passes on to the caller.
		/// </summary>
		public IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular)
		{
			return updateItem != null
				? updateItem.Buy(mode)
					.Then(r =>
					        {
						        NotifyPropertyChanged();
					        })
				: Promise<IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(this)));
		}

		public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular)
		{
			// A null price stands for "not purchasable", so callers must check for null before
			// reading it.
			return updateItem != null ? updateItem.GetBuyPrice(mode) : null;
		}

		public TradeState GetBuyState()
		{
			return updateItem != null ? updateItem.GetBuyState() : TradeState.unavailable;
		}

		public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
		{
			// This uses the same pattern as GetBuyState, but reports whether a buy could go ahead
			// in the given mode rather than the trade's current state.
			var result = updateItem != null
				? updateItem.GetBuyPossibilityState(mode)
				: TradePossibilityState.unavailable;

			return result;
		}

		#endregion

		#region Sell

		public IPrice GetSellPrice(TradeMode mode = TradeMode.Regular)
		{
			return updateItem != null ? updateItem.GetSellPrice(mode) : null;
		}

		public TradeState GetSellState()
		{
			return updateItem != null ? updateItem.GetSellState() : TradeState.unavailable;
		}

		public TradePossibilityState GetSellPossibilityState(TradeMode mode)
		{
			return updateItem != null ? updateItem.GetSellPossibilityState(mode) : TradePossibilityState.unavailable;
		}

		/// <summary>
		/// This mirrors Buy: listeners are notified only after the sale resolves, and the fallback
		/// rejection reuses the unlock message.
		/// </summary>
		public IPromise<IBackendInventoryChanges> Sell(TradeMode mode = TradeMode.Regular)
		{
			return updateItem != null
				? updateItem.Sell(mode)
					.Then(r =>
					        {
						        NotifyPropertyChanged();
					        })
				: Promise<IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(this)));
		}

		#endregion

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// An empty name tells INotifyPropertyChanged listeners that every property may have
		/// changed, which suits a trade that can change price, state and ownership at once.
		/// </summary>
		private void NotifyPropertyChanged(string propertyName = "")
		{
			// With no subscribers the event is null, and invoking it directly would throw.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
