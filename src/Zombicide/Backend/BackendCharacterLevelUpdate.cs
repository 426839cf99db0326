/*
 * Wraps a character level record with a tradable item built from a server resource, so the level
 * can be bought and its price and trade state queried. Each query delegates to that item. When the
 * item is absent, queries fall back to null or an unavailable state, and Buy returns a rejected
 * promise. A successful purchase raises PropertyChanged with an empty property name, which tells
 * listeners that every property may have changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend {
	public class BackendCharacterLevelUpdate : BackendCharacterLevel, ICharacterLevelUpdate {
		/// <summary>
		/// Hides the base class constant of the same name, so code that reads it through this type
		/// gets the training ground, while code that reads it through the base type still gets the
		/// base value.
		/// </summary>
		public new const ConstantsBuildings.Building RELATED_BUILDING = ConstantsBuildings.Building.training_ground;

		#region events declaration

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region private fields

		private BackendTradableItem updateItem;

		#endregion

		#region constructor

		public BackendCharacterLevelUpdate(IDictionary<string, object> source,
			Selrolor.Playlive.BaseResource serverTradableResource, BackendData backendData) : base(source) {
			this.updateItem = new BackendTradableItem(serverTradableResource, backendData);
		}

		#endregion

		public RSG.IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular) {
			RSG.IPromise<IBackendInventoryChanges> promise = this.updateItem != null ? this.updateItem.Buy(mode).Then(
				(IBackendInventoryChanges result) => {
					// Runs only after the item's purchase resolves, so a failed purchase sends no
					// notification. The empty name follows the PropertyChangedEventArgs convention
					// for all properties.
					this.NotifyPropertyChanged(string.Empty);
				}
			) : RSG.Promise<IBackendInventoryChanges>.Rejected(
				new Exception(BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(this)));
			return promise;
		}

		public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular) {
			return this.updateItem != null ? this.updateItem.GetBuyPrice(mode) : null;
		}

		public TradeState GetBuyState() {
			return this.updateItem != null ? this.updateItem.GetBuyState() : TradeState.unavailable;
		}

		public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular) {
			TradePossibilityState result = this.updateItem != null
				? this.updateItem.GetBuyPossibilityState(mode)
				: TradePossibilityState.unavailable;
			return result;
		}

		#region private methods

		private void NotifyPropertyChanged(string propertyName = "") {
			if (this.PropertyChanged != null) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
