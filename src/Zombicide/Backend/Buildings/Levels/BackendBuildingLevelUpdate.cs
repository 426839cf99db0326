/*
 * Wraps one building level as something that can be bought and refilled. The level data comes from
 * BackendBuildingLevel, but Id, Name, Properties, price and buy state come from a
 * BackendTradableItem built from the tradable resource. Refill calls go to the inventory's
 * refilling service, keyed by that Id. After a purchase resolves, it raises PropertyChanged, which
 * the containing updatable listens to so it can pick a new current level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RSG;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Refilling;
using Selrolor.Zombicide.Backend.Trading;
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.Backend.Buildings.Levels
{

public class BackendBuildingLevelUpdate: BackendBuildingLevel, IBackendBuildingLevelUpdate
	{
	private readonly BackendLazyLink<IBackendBuilding> relativeBuildingLink;


	public BackendBuildingLevelUpdate(IDictionary<string, object> serverResource, BaseResource serverTradableResource, BackendData backendData)
		: base(serverResource, serverTradableResource)
		{
		this.Inventory = backendData.Inventory;
		this.updateItem = new BackendTradableItem(serverTradableResource, backendData);

		// The link to the "bu_city_hall" building is created only for levels whose BuildingLevel
		// is not zero; for other levels the field stays null.
		if (BuildingLevel != 0)
			{
			relativeBuildingLink = new BackendLazyLink<IBackendBuilding>("bu_city_hall", backendData.Buildings);
			}
		}


	private readonly BackendTradableItem updateItem;


	public IBackendInventory Inventory { get; private set; }


	/// <summary>
	/// This hides the base Id with the tradable item's Id. Code that holds a BackendBuildingLevel
	/// reference still sees the base value.
	/// </summary>
	public new string Id
		{
		get
			{
			return updateItem.Id;
			}
		}


	public new string Name
		{
		get
			{
			return updateItem.Name;
			}
		}


	public new IDictionary<string, object> Properties
		{
		get
			{
			return updateItem.Properties;
			}
		}


	/// <summary>
	/// The purchase runs inside a resolved promise chain, so when it fails the chain rejects and
	/// the change event is not raised.
	/// </summary>
	public IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular)
		{
		IPromise<IBackendInventoryChanges> unlockPromise = null;

		if(updateItem != null)
			{
			unlockPromise = Promise.Resolved()
				.Then(() => updateItem.Buy(mode))
				.Then(r => 
					{
					// Raising this event makes BackendBuildingLevelUpdatable re-run its
					// current/next selection.
					NotifyPropertyChanged();
					});
			}
		else
			{
			unlockPromise = Promise<IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUnlockNotDefinedMsg(this)));
			}
		
		return unlockPromise;
		}


	public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular)
		{
		return updateItem != null ? updateItem.GetBuyPrice(mode) : null;
		}


	public TradeState GetBuyState()
		{
		return updateItem != null ? updateItem.GetBuyState() : TradeState.unavailable;
		}


	public event PropertyChangedEventHandler PropertyChanged;


	private void NotifyPropertyChanged(String propertyName = "")
		{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}


	/// <summary>
	/// Without an inventory this returns a new default configuration, so callers such as Update can
	/// read IsRefillable without a null check.
	/// </summary>
	public BackendRefillConfiguration RefillConfiguration
		{
		get
			{
			return Inventory != null ? Inventory.Refilling.GetItemRefillConfiguration(Id) : new BackendRefillConfiguration();
			}
		}


	public BackendRefillStatus GetRefillStatus()
		{
		return Inventory != null ? Inventory.Refilling.GetItemRefillStatus(Id) : new BackendRefillStatus(); 
		}
		

	public IPromise<IBackendInventoryChanges> Refill(BackendInventoryOperationMode operationMode = BackendInventoryOperationMode.Pessimistic)
		{
		// The refilling service's result is wrapped back into a promise of inventory changes. A
		// missing inventory gives a rejected promise instead of an exception.
		return Inventory != null ? Inventory.Refilling.Refill(Id, operationMode).Then(Promise<IBackendInventoryChanges>.Resolved) : Promise<IBackendInventoryChanges>.Rejected(new NullReferenceException("Inventory is not defined"));

		}


	public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
		{
		var state = updateItem != null ? updateItem.GetBuyPossibilityState(mode) : TradePossibilityState.unavailable;
		return state;
		}
	}

}
