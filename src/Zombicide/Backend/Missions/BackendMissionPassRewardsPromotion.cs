/*
 * Shared base for mission pass reward promotions that can be bought. It wraps an inventory catalog
 * item in a tradable item that is created on first use. Price and trade-state queries go through
 * that item, but they report nothing or unavailable unless a mission exists and its mission pass
 * transaction is active. Subclasses supply the purchase itself, and any change on the tradable
 * item is raised again as this object's own PropertyChanged.
 */
using RSG;
using System.ComponentModel;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
	public abstract class BackendMissionPassRewardsPromotion : BackendId, IBackendMissionPassRewardsPromotion
	{
		protected BackendTradableItem buyableItem;
		protected readonly IBackendInventory inventory;
		protected readonly IBackendInventoryCatalogItem item;
		protected readonly IBackendMission mission;

		public BackendMissionPassRewardsPromotion(IBackendInventoryCatalogItem item, IBackendMission mission, IBackendInventory inventory) : base(item)
		{
			this.item = item;
			this.mission = mission;
			this.inventory = inventory;
		}

		/// <summary>
		/// Created on the first read, and the same instance is kept for every later call.
		/// </summary>
		protected virtual BackendTradableItem BuyableItem
		{
			get
			{
				if (this.buyableItem == null)
				{
					this.buyableItem = new BackendTradableItem(item, inventory);
					// Forwards changes with an empty property name, which by convention tells
					// listeners that all properties may have changed.
					buyableItem.PropertyChanged += (sender, e) => NotifyPropertyChanged();
				}

				return this.buyableItem;
			}
		}

		public abstract IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular);

		public virtual IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular)
		{
			// Returns null rather than a price when there is no mission.
			return BuyableItem != null && mission != null ? BuyableItem.GetBuyPrice(mode) : null;
		}

		public virtual TradeState GetBuyState()
		{
			// A buy is reported as possible only while the mission's pass transaction is active;
			// at any other time the state is unavailable.
			return BuyableItem != null && mission != null && mission.IsMissionPassTransactionActive ? BuyableItem.GetBuyState() : TradeState.unavailable;
		}

		public virtual TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
		{
			var state = BuyableItem != null && mission != null && mission.IsMissionPassTransactionActive ? BuyableItem.GetBuyPossibilityState(mode) : TradePossibilityState.unavailable;
			return state;
		}

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		protected void NotifyPropertyChanged(string propertyName = "")
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}
