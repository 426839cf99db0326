using System;
using System.Collections.Generic;
using Belvinia.Entities;
using ItemsCollection = Belvinia.Entities.Inventory.ItemsCollection;
using Belvinia.Request;

using BestHTTP;
using Inventory = Belvinia.Entities.Inventory;

namespace Belvinia.Services
{
	/// <summary>
	/// Service, that allows to manage Inventory of the user
	/// </summary>
	public class InventoryService : PlayliveService, IInventoryService
	{
		/// <summary>
		/// Created lazily on the first Instance read and kept until ResetInstance clears it; the
		/// next read then builds a new service that picks up the other services' current
		/// singletons.
		/// </summary>
		static IInventoryService _instance;

		/// <summary>
		/// Constructor
		/// </summary>
		public InventoryService ()
		{
			// The collaborating services are read once here, so a later reset of ProfilesService,
			// RelationsService or SessionsService does not reach this instance until it is reset
			// too.
			ProfilesService = Belvinia.Services.ProfilesService.Instance;
			RelationsService = Belvinia.Services.RelationsService.Instance;
			SessionsService = Belvinia.Services.SessionsService.Instance;
		}

		/// <summary>
		/// Returns unique Instance of the Service
		/// </summary>
		/// <value>The instance.</value>
		public static IInventoryService Instance {
			get {
				if (_instance == null) {
					_instance = new InventoryService ();
				}

				return _instance;
			}
		}

		/// <summary>
		/// Resets the instance.
		/// </summary>
		public static void ResetInstance ()
		{
			_instance = null;
		}

		/// <summary>
		/// Gets or sets the profiles service.
		/// </summary>
		/// <value>The profiles service.</value>
		public IProfilesService ProfilesService { get; set; }

		/// <summary>
		/// Gets or sets the relations service.
		/// </summary>
		/// <value>The relations service.</value>
		public IRelationsService RelationsService { get; set; }

		/// <summary>
		/// Gets the base service URI.
		/// </summary>
		/// <value>The base service URI.</value>
		protected override string BaseServiceUri {
			// Every inventory URI is built under this segment, followed by application ID, profile
			// ID and the literal "inventory", in the order createProfileInventoryURI attaches
			// them.
			get { return "profiles";}
		}

		/// <summary>
		/// Gets the inventory for current profile.
		/// </summary>
		/// <param name="callbackWithItems">Callback with items.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void GetMyInventory (Action<ItemsCollection> callbackWithItems = null, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			// A null profile ends the call here: no request is sent and callbackWithItems is never
			// invoked.
			AbstractProfile currentProfile = ProfilesService.GetCurrentProfileOrNullAndNotifyError<AbstractProfile> (errorCallback);
			if (currentProfile == null) {
				return;
			}

			// applicationID is passed as null on purpose so GetProfileInventory falls back to
			// Settings.ApplicationID.
			GetProfileInventory (ProfilesService.CurrentProfile.ID, callbackWithItems, errorCallback, null, inventoryName, customHeaders);
		}

		/// <summary>
		/// Gets the inventory for specific profile.
		/// </summary>
		/// <param name="profileID">Profile ID.</param>
		/// <param name="callbackWithItems">Callback with items.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="applicationID">Application ID.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void GetProfileInventory (string profileID, Action<ItemsCollection> callbackWithItems = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			// Null and empty are treated alike: both mean the configured application.
			if (string.IsNullOrEmpty (applicationID)) {
				applicationID = Settings.ApplicationID;
			}

			// For reads, inventoryName travels in the query string; modifications send it in the
			// request body instead.
			string uriString = createProfileInventoryURI (profileID, applicationID, inventoryName);

			PerformRequest (
				uriString,
				HTTPMethods.Get, 
				(request, response) => {
					// The body is parsed even when no callback was given, so a response that
					// cannot be parsed still surfaces there.
					ItemsCollection inventory = deserializeInventory(response);
					if (callbackWithItems != null) {
						callbackWithItems (inventory);
					}
			},errorCallback, customHeaders, null);
		}

		/// <summary>
		/// Adds the item to current profile's inventory.
		/// </summary>
		/// <param name="itemLabel">Item label.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void AddItemToMyInventory (string itemLabel, uint quantity = 1, Action<bool> callback = null, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			// With no current profile the error callback is given the validation error and nothing
			// is sent.
			if (!ValidatorTools.ArgumentIsNotNull (ProfilesService.CurrentProfile, "current profile", errorCallback)) {
				return;
			}

			AddItemToInventory (ProfilesService.CurrentProfile.id, itemLabel, quantity, callback, errorCallback, null, inventoryName, customHeaders);
		}

		/// <summary>
		/// Adds the item to specific profile's inventory.
		/// </summary>
		/// <param name="profileID">Profile ID.</param>
		/// <param name="itemLabel">Item label.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="applicationID">Application ID.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void AddItemToInventory (string profileID, string itemLabel, uint quantity = 1, Action<bool> callback = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			// Adding and removing share one request shape and differ only in the HTTP method: POST
			// here, DELETE in the remove methods.
			modifyInventory (HTTPMethods.Post, profileID, itemLabel, quantity, callback, errorCallback, applicationID, inventoryName, customHeaders);
		}

		/// <summary>
		/// Adds the items to current profile's inventory.
		/// </summary>
		/// <param name="items">Items.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void AddItemsToMyInventory (ItemsCollection items, Action<bool> callback = null, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			if (!ValidatorTools.ArgumentIsNotNull (ProfilesService.CurrentProfile, "current profile", errorCallback)) {
				return;
			}

			AddItemsToInventory (ProfilesService.CurrentProfile.ID, items, callback, errorCallback, null, inventoryName, customHeaders);
		}

		/// <summary>
		/// Adds the items to specific profile's inventory.
		/// </summary>
		/// <param name="profileID">Profile ID.</param>
		/// <param name="items">Items.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="applicationID">Application ID.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void AddItemsToInventory (string profileID, ItemsCollection items, Action<bool> callback = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			modifyInventory (HTTPMethods.Post, profileID, items, callback, errorCallback, applicationID, inventoryName, customHeaders);
		}

		/// <summary>
		/// Removes the item from current profile's inventory.
		/// </summary>
		/// <param name="itemLabel">Item label.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void RemoveItemFromMyInventory (string itemLabel, uint quantity = 1, Action<bool> callback = null, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			if (!ValidatorTools.ArgumentIsNotNull (ProfilesService.CurrentProfile, "current profile", errorCallback)) {
				return;
			}

			RemoveItemFromInventory (ProfilesService.CurrentProfile.id, itemLabel, quantity, callback, errorCallback, null, inventoryName, customHeaders);
		}

		/// <summary>
		/// Removes the item from specific profile's inventory.
		/// </summary>
		/// <param name="profileID">Profile ID.</param>
		/// <param name="itemLabel">Item label.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="applicationID">Application ID.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void RemoveItemFromInventory (string profileID, string itemLabel, uint quantity = 1, Action<bool> callback = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			// DELETE is sent with a JSON body naming the item and quantity, not with the item in
			// the path.
			modifyInventory (HTTPMethods.Delete, profileID, itemLabel, quantity, callback, errorCallback, applicationID, inventoryName ,customHeaders);
		}

		/// <summary>
		/// Removes the items from current profile's inventory.
		/// </summary>
		/// <param name="items">Items.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void RemoveItemsFromMyInventory (ItemsCollection items, Action<bool> callback = null, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			if (!ValidatorTools.ArgumentIsNotNull (ProfilesService.CurrentProfile, "current profile", errorCallback)) {
				return;
			}

			RemoveItemsFromInventory (ProfilesService.CurrentProfile.ID, items, callback, errorCallback, null, inventoryName, customHeaders);
		}

		/// <summary>
		/// Removes the items from specific profile's inventory.
		/// </summary>
		/// <param name="profileID">Profile ID.</param>
		/// <param name="items">Items.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="applicationID">Application ID.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		public void RemoveItemsFromInventory (string profileID, ItemsCollection items, Action<bool> callback = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null)
		{
			modifyInventory (HTTPMethods.Delete, profileID, items, callback, errorCallback, applicationID, inventoryName , customHeaders);
		}

		/// <summary>
		/// Creates the empty inventory.
		/// </summary>
		/// <param name="profileID">Profile ID.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		public void CreateEmptyInventory (string profileID, Action<Entities.Inventory> callback = null, Action<Exception> errorCallback = null)
		{
			// The empty inventory is created through RelationsService, not through this service's
			// profiles endpoint; element_id ties it to the profile.
			var preparedInventory = Entities.Inventory.CreateEmpty ();
			preparedInventory.element_id = profileID;
			RelationsService.Create (preparedInventory, callback, errorCallback);
		}

		/// <summary>
		/// Modifies the inventory.
		/// </summary>
		/// <param name="method">Method.</param>
		/// <param name="profileID">Profile ID.</param>
		/// <param name="items">Items.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="applicationID">Application ID.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		private void modifyInventory (
			HTTPMethods method,
			string profileID,
			ItemsCollection items,
			Action<bool> callback = null,
			Action<Exception> errorCallback = null,
			string applicationID = null,
			string inventoryName = null,
			HeaderCollection customHeaders = null)
		{
			// Validation lives here rather than in the public methods, so both the "My" and the
			// explicit-profile entry points get the same checks.
			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty (profileID, "profileID", errorCallback)) {
				return;
			}

			// An empty collection is rejected before any request, as an InvalidArgumentException
			// given to errorCallback.
			if (items.Count == 0) {
				var ex = new InvalidArgumentException ("Inventory modification dictionary can't be empty");
				CallbackTools.NotifyError (ex, errorCallback);
				return;
			}

			// Null and empty both fall back to Settings.ApplicationID.
			if (string.IsNullOrEmpty (applicationID)) {
				applicationID = Settings.ApplicationID;
			}

			// inventoryName is deliberately left out of the URI here; it goes into the body built
			// on the next line.
			string uriString = createProfileInventoryURI (profileID, applicationID);
			string body = createInventoryModificationRequestBody (items, inventoryName);

			PerformRequest (
				uriString,
				method, 
				(request, response) => {
					// Success is reported only after _processEditResponse accepts the response; a
					// rejected edit goes to errorCallback instead.
					_processEditResponse(request, response, () => {
						CallbackTools.NotifySuccess (callback);
					}, errorCallback);
			}, errorCallback, customHeaders, body);
		}

		/// <summary>
		/// Modifies the inventory.
		/// </summary>
		/// <param name="method">Method.</param>
		/// <param name="profileID">Profile ID.</param>
		/// <param name="itemLabel">Item label.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="callback">Callback.</param>
		/// <param name="errorCallback">Error callback.</param>
		/// <param name="applicationID">Application ID.</param>
		/// <param name="inventoryName">Inventory name.</param>
		/// <param name="customHeaders">Custom headers.</param>
		private void modifyInventory (
			HTTPMethods method,
			string profileID,
			string itemLabel,
			uint quantity = 1,
			Action<bool> callback = null,
			Action<Exception> errorCallback = null,
			string applicationID = null,
			string inventoryName = null,
			HeaderCollection customHeaders = null)
		{
			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty (profileID, "profileID", errorCallback)) {
				return;
			}

			// quantity is unsigned, so it can never be negative; zero is not rejected and is sent
			// as given.
			if (!ValidatorTools.StringArgumentIsNotNullOrEmpty (itemLabel, "itemLabel", errorCallback)) {
				return;
			}

			if (string.IsNullOrEmpty (applicationID)) {
				applicationID = Settings.ApplicationID;
			}

			string uriString = createProfileInventoryURI (profileID, applicationID);
			string body = createInventoryModificationRequestBody (itemLabel, quantity, inventoryName);

			PerformRequest (
				uriString,
				method, 
				(request, response) => {
					_processEditResponse(request, response, () => {
						CallbackTools.NotifySuccess (callback);
					}, errorCallback);
			}, errorCallback, customHeaders, body);
		}

		/// <summary>
		/// Builds the path from BaseServiceUri plus application ID, profile ID and "inventory", in
		/// that order; reordering the calls changes the endpoint.
		/// </summary>
		private string createProfileInventoryURI (string profileID, string applicationID, string inventoryName = null) {
			string uriString = BaseServiceUri;
			uriString = attachUrlParameter (applicationID, uriString);
			uriString = attachUrlParameter (profileID, uriString);
			uriString = attachUrlParameter ("inventory", uriString);
			// Only null omits the query parameter; an empty string is still sent as
			// inventory_name.
			if (inventoryName != null) {
				Dictionary<string, object> queryParams = new Dictionary<string, object>();
				queryParams ["inventory_name"] = inventoryName;
				uriString = attachQueryString (queryParams, uriString);
			}
			return uriString;
		}

		/// <summary>
		/// For itemLabel "sword", quantity 2 and no inventory name, the JSON object holds
		/// item_label "sword" and quantity 2 and has no inventory_name key.
		/// </summary>
		private string createInventoryModificationRequestBody (string itemLabel, uint quantity, string inventoryName = null) {

			Dictionary<string, object> body = new Dictionary<string, object>();
			body ["item_label"] = itemLabel;
			body ["quantity"] = quantity;

			// As in the URI builder, only null omits the key; an empty name is sent.
			if (inventoryName != null) {
				body ["inventory_name"] = inventoryName;
			}

			return JSONConverter.ToJSON (body);
		}

		private string createInventoryModificationRequestBody (ItemsCollection items, string inventoryName = null) {

			var body = new Dictionary<string, object>();
			// The collection is handed to the JSON converter as is, under the single key "items".
			body ["items"] = items;

			if (inventoryName != null) {
				body ["inventory_name"] = inventoryName;
			}

			return JSONConverter.ToJSON (body);
		}

		private ItemsCollection deserializeInventory (IResponse response)
		{
			// The whole response is parsed as an Inventory, but only its Items are returned; any
			// other inventory fields are dropped.
			Entities.Inventory inventory = EntityFactory<Entities.Inventory>.Create (response.BodyAsText);
			return inventory.Items;
		}
	}
}
