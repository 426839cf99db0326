/*
 * Works out what something costs in a single currency and how long any energy-type refillable
 * items in the price need before they cover it. Callers can start from a raw server price, a label
 * and count, a loosely typed dictionary or a uint dictionary. Every path except the server-price
 * one converts its values to uint and reaches the three-argument constructor. Both scanning
 * constructors take the inventory and currency catalog from the BackendManager singleton unless
 * they are passed in. If the source, inventory or catalog is missing, the price stays at count 0
 * with no currency.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using Selrolor.Playlive;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Currencies;
using Selrolor.Zombicide.Backend.Inventories.Refilling;
using Selrolor.Zombicide.Backend.Inventories;

namespace Selrolor.Zombicide.Backend
{
    public struct BackendPrice : IPrice
    {
        public int Count { get; private set; }
        public ICurrency Currency { get; private set; }
		public bool IsRefillablePresent { get; private set; }
		public bool IsVideoPresent { get; private set; }
		public int RefillableReadyTime { get; private set; }
		public int UpdateDuration { get; private set; }

		public bool IsCurrencyPresent { get { return Currency != null; } }

        /// <summary>
        /// Server may be returns objects instead uint.
        /// All casting problems must be hidden during convertation
        /// by using helper methods.
        /// </summary>
        public BackendPrice(ServerUnspecificPrice serverUncastedPrice)
        {
			Count = 0;
			Currency = null;
			IsRefillablePresent = serverUncastedPrice.IsRefillablePresent;
			RefillableReadyTime = serverUncastedPrice.RefillableReadyTime;
			IsVideoPresent = serverUncastedPrice.IsVideoPresent;
			UpdateDuration = serverUncastedPrice.Duration;

			var source = serverUncastedPrice.Price;
			// Both lookups yield null when the singleton or its Data is missing, and the checks
			// below then return early. The refill, video and duration values already copied from
			// the server price stay set in that case.
			var inventory = Singleton<BackendManager>.Instance != null && Singleton<BackendManager>.Instance.Data != null ? Singleton<BackendManager>.Instance.Data.Inventory : null;
			var currencies = Singleton<BackendManager>.Instance != null && Singleton<BackendManager>.Instance.Data != null ? Singleton<BackendManager>.Instance.Data.Currencies : null;
			if (source == null) {
				return;
			}
			if (inventory == null) {
				return;
			}
			if (currencies == null) {
				return;
			}

			var sourceCount = 0;
			ICurrency sourceCurrency = null;
			// Only the first key the currency catalog resolves sets the count, converted with
			// ConvertToIntSafely. The loop then stops, so later entries are never read and keys
			// that are not currencies are skipped.
			foreach (var kv in source) {
				if (sourceCurrency == null && currencies.TryGetValue (kv.Key, out sourceCurrency)) {
					sourceCount = BackendHelpers.ConvertToIntSafely (kv.Value);
					break;
				}
			}

			Count = sourceCount;
			Currency = sourceCurrency;
        }

        /// <summary>
        /// The Dictionary&lt;string,uint&gt; argument binds to the uint overload, which resolves
        /// inventory and currencies from the singleton.
        /// </summary>
        public BackendPrice(string label, uint count)
            : this (new Dictionary<string,uint>{{label, count}})
        {
        }

        /// <summary>
        /// Converts each loosely typed value to uint first, so this overload also ends in the
        /// three-argument constructor.
        /// </summary>
        public BackendPrice(IDictionary<string,object> price)
            : this (price.ToDictionary(kv => kv.Key, kv => BackendHelpers.ConvertToUIntSafely(kv.Value)))
        {
        }

        public BackendPrice(IDictionary<string, uint> price) : this (price.ToDictionary(kv => kv.Key, kv => BackendHelpers.ConvertToUIntSafely(kv.Value)), Singleton<BackendManager>.Instance != null && Singleton<BackendManager>.Instance.Data != null ? Singleton<BackendManager>.Instance.Data.Inventory : null, Singleton<BackendManager>.Instance != null && Singleton<BackendManager>.Instance.Data != null ? Singleton<BackendManager>.Instance.Data.Currencies : null)
        {
        }

        /// <summary>
        /// Unlike the server-price constructor, IsVideoPresent and UpdateDuration always stay false
        /// and 0 here. Only the currency and refill fields are computed.
        /// </summary>
        public BackendPrice(IDictionary<string, uint> source, BackendInventory inventory, IBackendCurrenciesCatalog currencies)
        {
			Count = 0;
			Currency = null;
			IsRefillablePresent = false;
			RefillableReadyTime = 0;
			IsVideoPresent = false;
			UpdateDuration = 0;

			if (source == null) {
				return;
			}
			if (inventory == null) {
				return;
			}
			if (currencies == null) {
				return;
			}

			var sourceCount = 0;
			ICurrency sourceCurrency = null;
			var refillableReadyTime = 0;

			// There is no break here, unlike the server-price constructor, because every
			// energy-refilled entry can delay readiness, not just the currency entry.
			foreach (var kv in source) {

				if (sourceCurrency == null && currencies.TryGetValue (kv.Key, out sourceCurrency)) {
					sourceCount = (int)kv.Value;
				}

				var itemRefillConfiguration = inventory.Refilling.GetItemRefillConfiguration (kv.Key);

				if (itemRefillConfiguration.ProductionType == BackendRefillType.Energy) {
					IsRefillablePresent = true;

					var balance = inventory.GetCatalogItemCount (kv.Key, BackendInventoryItemCountType.Free,
                        BackendInventoryItemCountState.User);
					// No wait is needed when the free user balance alone, or the balance plus the
					// refill status ProducedCount, already reaches the price.
					if (balance >= kv.Value) {
						continue;
					}

					var itemRefillStatus = inventory.Refilling.GetItemRefillStatus (kv.Key);
					if (balance + itemRefillStatus.ProducedCount >= kv.Value) {
						continue;
					}

					// Example: price 10, balance 3, ProducedCount 4, interval 60 s,
					// ProductionCount 2, 130 s since the last refill. Added is 130/60*2 = 4 and
					// already produced is 4-4 = 0. The lack is 10-3-0 = 7, which needs ceil(3.5) =
					// 4 intervals, or 240 s. That leaves 240-130 = 110 s. The largest wait over
					// all entries is kept.
					if (itemRefillStatus.IsActive) {
						var resourceSecondsFromLastRefill = BackendHelpers.ConvertToIntSafely (System.Math.Floor ((inventory.Time.Now - itemRefillStatus.LastRefillTime).TotalSeconds));
						var resourcesAddedFromLastRefillTime = resourceSecondsFromLastRefill / itemRefillConfiguration.ProductionInterval * itemRefillConfiguration.ProductionCount;
						var alreadyProducedResourcesFromLastRefillTime = itemRefillStatus.ProducedCount - resourcesAddedFromLastRefillTime;

						var resourcesLack = kv.Value - balance - alreadyProducedResourcesFromLastRefillTime;
						var intervalsNeeded = Mathf.CeilToInt((float)resourcesLack / itemRefillConfiguration.ProductionCount);
						var totalSecondsToRefill = intervalsNeeded * itemRefillConfiguration.ProductionInterval;

						var secondsLeft = totalSecondsToRefill - resourceSecondsFromLastRefill;

						refillableReadyTime = Mathf.Max (secondsLeft, refillableReadyTime);

					} else {
						// An inactive refill never closes the gap, so readiness becomes
						// int.MaxValue. The Max above then keeps that value for any later entries.
						refillableReadyTime = int.MaxValue;
					}
				}
			}
            
			Count = sourceCount;
			Currency = sourceCurrency;
        	RefillableReadyTime = refillableReadyTime;
        }
    }
}
