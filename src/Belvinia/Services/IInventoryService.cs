/*
 * Declares the inventory contract, which is also a service and communication module. It reads and
 * changes item holdings either for the current profile (the "My" methods) or for an explicit
 * profile ID, and it reports results through callbacks rather than return values. Each add and
 * remove operation comes in two forms: one takes a single label with a quantity, the other takes
 * an ItemsCollection. The profile-specific forms also accept an optional application ID. Every
 * method except CreateEmptyInventory accepts an optional inventory name and custom headers.
 */
using Belvinia.Entities;
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IInventoryService : IService, ICommunicationModule
  {
    /// <summary>
    /// Settable, so the collaborating profile and relations services can be assigned after the
    /// instance exists.
    /// </summary>
    IProfilesService ProfilesService { get; set; }

    IRelationsService RelationsService { get; set; }

    /// <summary>
    /// The items callback is required here, while only the error callback, inventory name and
    /// headers may be left null.
    /// </summary>
    void GetMyInventory(Action<Belvinia.Entities.Inventory.ItemsCollection> callbackWithItems, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null);

    /// <summary>
    /// Unlike GetMyInventory, the items callback is optional here, and an application ID may direct
    /// the read to another application's data.
    /// </summary>
    void GetProfileInventory(string profileID, Action<Belvinia.Entities.Inventory.ItemsCollection> callbackWithItems = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null);

    /// <summary>
    /// Quantity is an unsigned count defaulting to 1, so a negative amount cannot be expressed;
    /// taking items away goes through the Remove methods instead.
    /// </summary>
    void AddItemToMyInventory(string itemLabel, uint quantity = 1, Action<bool> callback = null, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null);

    void AddItemToInventory(string profileID, string itemLabel, uint quantity = 1, Action<bool> callback = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null);

    /// <summary>
    /// Sends a whole collection in one call; the callback carries a single bool rather than a
    /// result for each item.
    /// </summary>
    void AddItemsToMyInventory(Belvinia.Entities.Inventory.ItemsCollection items, Action<bool> callback = null, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null);

    void AddItemsToInventory(string profileID, Belvinia.Entities.Inventory.ItemsCollection items, Action<bool> callback = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null);

    void RemoveItemFromMyInventory(string itemLabel, uint quantity = 1, Action<bool> callback = null, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null);

    void RemoveItemFromInventory(string profileID, string itemLabel, uint quantity = 1, Action<bool> callback = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null);

    void RemoveItemsFromMyInventory(Belvinia.Entities.Inventory.ItemsCollection items, Action<bool> callback = null, Action<Exception> errorCallback = null, string inventoryName = null, HeaderCollection customHeaders = null);

    void RemoveItemsFromInventory(string profileID, Belvinia.Entities.Inventory.ItemsCollection items, Action<bool> callback = null, Action<Exception> errorCallback = null, string applicationID = null, string inventoryName = null, HeaderCollection customHeaders = null);

    /// <summary>
    /// Takes no inventory name or headers, and hands back the created Inventory entity rather than
    /// a bool.
    /// </summary>
    void CreateEmptyInventory(string profileID, Action<Belvinia.Entities.Inventory> callback = null, Action<Exception> errorCallback = null);
  }
}
