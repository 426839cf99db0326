/*
 * Extends a rank record with a tradable item, so a single rank can be bought, and with a required
 * character level taken from the rank relations by rank number. Buy delegates to the item and, on
 * success, raises PropertyChanged for all properties; the updatable rank chain listens for this.
 * GetBuyPossibilityState narrows the item's answer: unless a parameter disables requirement
 * checks, a rank that the item considers satisfiable is marked unsatisfied while the character's
 * level number is below the required level.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Services;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.Backend {
	public class BackendCharacterRankUpdate : BackendCharacterRank, ICharacterRankUpdate {
		#region private fields

		private readonly ICharacterLevel characterLevel;
		private readonly BackendCharacterRankRelations characterRankRelations;
		private readonly BackendTradableItem updateItem;

		#endregion

		#region constructor

		public BackendCharacterRankUpdate(IDictionary<string, object> serverResource,
			Selrolor.Playlive.BaseResource serverTradableResource, BackendLazyLinksList<IAbility> lazyAbilities,
			BackendData backendData, ICharacterLevel characterLevel,
			BackendCharacterRankRelations characterRankRelations) : base(serverResource, serverTradableResource,
			lazyAbilities) {
			this.characterLevel = characterLevel;
			this.characterRankRelations = characterRankRelations;
			this.updateItem = new BackendTradableItem(serverTradableResource, backendData);
		}

		#endregion

		#region interface implementation

		public int RequredCharacterLevel {
			// Without relations the requirement is 0, which any non-negative level number meets.
			get { return this.characterRankRelations != null ? this.characterRankRelations.GetRequredCharacterLevel(Number) : 0; }
		}

		public RSG.IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular) {
			// Notification follows only a resolved purchase; without an item the promise is
			// rejected and nothing is raised.
			RSG.IPromise<IBackendInventoryChanges> promise = this.updateItem != null ? this.updateItem.Buy(mode).Then(
				(IBackendInventoryChanges result) => { this.NotifyPropertyChanged(string.Empty); }) :
				RSG.Promise<IBackendInventoryChanges>.Rejected(new System.Exception(
					BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(this)));
			return promise;
		}

		public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular) {
			return this.updateItem != null ? this.updateItem.GetBuyPrice(mode) : null;
		}

		public TradeState GetBuyState() {
			return this.updateItem != null ? this.updateItem.GetBuyState() : TradeState.unavailable;
		}

		public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular) {
			TradePossibilityState state = this.updateItem != null
				? this.updateItem.GetBuyPossibilityState(mode)
				: TradePossibilityState.unavailable;
			// With requirement satisfaction disabled, the item's state is returned unchanged.
			if (Parameters.DisabledRequirementSatisfaction) {
				return state;
			}

			// Can only turn satisfied into unsatisfied, never the reverse, and is skipped when no
			// character level is known. For example, with required level 5 and level 4 the result
			// is false.
			if (state.IsSatisfiesRequirements && this.characterLevel != null) {
				state.IsSatisfiesRequirements = this.characterLevel.Number >= RequredCharacterLevel;
			}

			return state;
		}

		#endregion

		#region private methods

		#region events declaration

		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string propertyName = "") {
			if (this.PropertyChanged != null) {
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#endregion
	}
}
