/*
 * Keeps a building's ordered list of level updates, parsed from the "levels" list of a source
 * dictionary, and picks a current and a next update from their buy states. Price, state and buy
 * calls go to the current update until the user owns it, then to the next one. It subscribes to
 * PropertyChanged on both chosen updates. When either one changes, it picks the pair again and
 * raises its own PropertyChanged. Update can refill the owned current level before buying.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RSG;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Refilling;
using Selrolor.Zombicide.Backend.Trading;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;


namespace Selrolor.Zombicide.Backend.Buildings.Levels
{

public class BackendBuildingLevelUpdatable: IBackendBuildingLevelUpdatable
	{
	private const string ITEM_LABEL_FORMAT_FOR_UPDATES = "bl_{0}_{1}";


	private const string FIELD_KEY_FOR_LEVELS = "levels";


	private readonly BackendUpgradableItem<IBackendBuildingLevelUpdate> upgradableItem;


	/// <summary>
	/// Starts as an empty array, so the selection loop and IndexOf still work when the source has
	/// no "levels" list. When the list exists, the array is replaced with one slot per entry.
	/// </summary>
	private readonly IBackendBuildingLevelUpdate[] allUpdates = new IBackendBuildingLevelUpdate[0];


	/// <summary>
	/// The last update, counted from the end, whose buy status is Done or Blocked. Set only by
	/// ReinitializeUdatesState.
	/// </summary>
	private IBackendBuildingLevelUpdate currentUpdate;


	/// <summary>
	/// The update that follows currentUpdate in allUpdates, or null when currentUpdate is the last
	/// one. Set by the same selection pass.
	/// </summary>
	private IBackendBuildingLevelUpdate nextUpdate;


	public BackendBuildingLevelUpdatable(IDictionary<string, object> source, BackendData backendData)
		{
		this.Inventory = backendData.Inventory;

		var rawBuildingLevelsUpdates = BackendHelpers.GetListSafely(source, FIELD_KEY_FOR_LEVELS);
		if (rawBuildingLevelsUpdates != null)
			{
			allUpdates = new IBackendBuildingLevelUpdate[rawBuildingLevelsUpdates.Count];
			for (int ui = 0; ui != rawBuildingLevelsUpdates.Count; ui++)
				{
				var rawBuildingLevelUpdate = (IDictionary<string, object>)rawBuildingLevelsUpdates[ui];
				var rawBuildingLevelUpdateLabel = BackendHelpers.GetStringSafely(rawBuildingLevelUpdate, "label");
				// The label is looked up in the global manager's resource table, not in the
				// backendData argument. When the label has no resource, the slot in allUpdates
				// stays null.
				var rawBuildingLevelUpdateResource = BackendHelpers.GetValueSafely(Singleton<BackendManager>.Instance.Data.Resources, rawBuildingLevelUpdateLabel);
				if (rawBuildingLevelUpdate != null && rawBuildingLevelUpdateResource != null)
					{
					allUpdates[ui] = new BackendBuildingLevelUpdate(rawBuildingLevelUpdate, rawBuildingLevelUpdateResource, backendData);
					}
				}
			}
		// Picks the first current/next pair and hooks their change events, so the getters below
		// have values right after construction.
		ReinitializeUdatesState();
		}


	/// <summary>
	/// This getter and the ones below report the current update's values. They fall back to null or
	/// 0 when there is none, for example when no levels were parsed.
	/// </summary>
	public string Id
		{
		get
			{
			return CurrentUpdate != null ? CurrentUpdate.Id : null;
			}
		}


	public IDictionary<string, object> Properties
		{
		get
			{
			return CurrentUpdate != null ? CurrentUpdate.Properties : null;
			}
		}


	public int Number
		{
		get
			{
			return currentUpdate != null ? currentUpdate.Number : 0;
			}
		}


	public int GrantingExperiencePoints
		{
		get
			{
			return currentUpdate != null ? currentUpdate.GrantingExperiencePoints : 0;
			}
		}


	public int BuildingLevel
		{
		get
			{
			return currentUpdate != null ? currentUpdate.BuildingLevel : 0;
			}
		}


	public int PlayerLevel
		{
		get
			{
			return currentUpdate != null ? currentUpdate.PlayerLevel : 0;
			}
		}


	public int RealatedLevelLimit
		{
		get
			{
			return currentUpdate != null ? currentUpdate.RealatedLevelLimit : 0;
			}
		}


	/// <summary>
	/// Once the current level is owned, the next level is the one to buy; otherwise the current
	/// level itself is still for sale.
	/// </summary>
	private IBackendBuildingLevelUpdate validUpdate
		{
		get { return IsInInventory ? nextUpdate : currentUpdate; }
		}


	public IList<IBackendBuildingLevelUpdate> AllUpdates
		{
		get { return allUpdates; }
		}


	public IBackendBuildingLevelUpdate CurrentUpdate
		{
		get { return currentUpdate; }
		}


	/// <summary>
	/// Works out the next update from array position on each call. It gives null when currentUpdate
	/// is the last entry or is not in the array.
	/// </summary>
	public IBackendBuildingLevelUpdate NextUpdate
		{
		get
			{
			var itemIndex = Array.IndexOf(allUpdates, currentUpdate);
			return itemIndex != -1 && itemIndex < allUpdates.Length - 1 ? allUpdates[itemIndex + 1] : null;
			}
		}


	/// <summary>
	/// Price, state and possibility all read from validUpdate, so after the current level is owned
	/// they describe the next level. With no valid update they give null or unavailable.
	/// </summary>
	public IPrice GetUpdatePrice(TradeMode mode = TradeMode.Regular)
		{
		return validUpdate != null ? validUpdate.GetBuyPrice(mode) : null;
		}


	public TradeState GetUpdateState()
		{
		return validUpdate != null ? validUpdate.GetBuyState() : TradeState.unavailable;
		}


	public TradePossibilityState GetUpdatePossibilityState(TradeMode mode)
		{
		return validUpdate != null ? validUpdate.GetBuyPossibilityState(mode) : TradePossibilityState.unavailable;
		}


	public IPromise<IBackendInventoryChanges> Update( TradeMode mode = TradeMode.Regular )
		{
		IPromise<IBackendInventoryChanges> updatePromise = null;
		if(validUpdate != null)
			{
			// validUpdate is read again inside the final Then, after any refill has finished, so
			// the buy goes to whichever update is valid at that point. The refill result is not
			// passed on.
			updatePromise = Promise.Resolved()
				.Then(() => 
					{
					// GetUpdateState here reads the next update's state, because IsInInventory is
					// true. So the owned current level is refilled only when the next level can be
					// bought.
					if(IsInInventory && CurrentUpdate.RefillConfiguration.IsRefillable && GetUpdateState().Status == TradeStatus.Available)
						{
						return CurrentUpdate.Refill();
						}
					else
						{
						return Promise<IBackendInventoryChanges>.Resolved(new BackendInventoryChanges(null, BackendInventoryOperationMode.Pessimistic));
						}
					})
				.Then( r => validUpdate.Buy(mode) );
			}
		else
			{
			// No current or next update exists, for example with an empty level list, so the
			// promise is rejected instead of throwing.
			updatePromise = Promise<IBackendInventoryChanges>.Rejected(new Exception(BackendTradeAssertsMessages.GetUpdateNotDefinedMsg(this)));
			}
			
		return updatePromise;
		}


	/// <summary>
	/// Handles changes from both the current and the next update. Either one can change state, for
	/// example after a purchase, which moves the selection.
	/// </summary>
	protected void OnNextUpdatePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		ReinitializeUdatesState();
		NotifyPropertyChanged();
		}


	private void ReinitializeUdatesState()
		{
		// Unhooks the old pair before picking again, so the handlers do not pile up on updates
		// that are no longer current or next.
		if (currentUpdate != null)
			{
			currentUpdate.PropertyChanged -= OnNextUpdatePropertyChanged;
			}
		if (nextUpdate != null)
			{
			nextUpdate.PropertyChanged -= OnNextUpdatePropertyChanged;
			}
			
		nextUpdate = null;
		currentUpdate = null;

		// Walks backward and shifts current into next at each step. Example with statuses Done,
		// Done, Available, Unavailable: index 3 gives current u3 and next null, index 2 gives u2
		// and u3, index 1 gives u1 (Done) and u2, then stops. With no Done or Blocked entry, the
		// pair ends as entries 0 and 1. An empty array leaves both null.
		for (var index = allUpdates.Length - 1; index >= 0;  index--)
			{
			nextUpdate = currentUpdate;
			currentUpdate = allUpdates[index];
			var status = currentUpdate != null ? currentUpdate.GetBuyState().Status : TradeStatus.Unavailable;
			if(status == TradeStatus.Done || status == TradeStatus.Blocked)
				{
				break;
				}
			}

		if (currentUpdate != null)
			{
			currentUpdate.PropertyChanged += OnNextUpdatePropertyChanged;
			}
		if (nextUpdate != null)
			{ 
			nextUpdate.PropertyChanged += OnNextUpdatePropertyChanged;
			}
		}


	public event PropertyChangedEventHandler PropertyChanged;


	/// <summary>
	/// An empty property name signals by convention that every property may have changed.
	/// </summary>
	private void NotifyPropertyChanged(String propertyName = "")
		{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}


	public IBackendInventory Inventory { get; private set; }


	/// <summary>
	/// This is false without an inventory or a current update, and while the current update's
	/// purchase is Pending or Delivered. Otherwise it is true when the user holds a free, blocked
	/// or upgraded copy of the current update's Id.
	/// </summary>
	public bool IsInInventory
		{
		get
			{
			return (Inventory != null && CurrentUpdate != null && currentUpdate.GetBuyState().Status != TradeStatus.Pending && currentUpdate.GetBuyState().Status != TradeStatus.Delivered)
				? Inventory.GetCatalogItemCount(CurrentUpdate.Id, BackendInventoryItemCountType.Free | BackendInventoryItemCountType.Blocked | BackendInventoryItemCountType.Upgraded, BackendInventoryItemCountState.User) > 0
				: false;
			}
		}
	}

}
