/*
 * Tracks one shop session per enable of its object. One frame after enabling, it generates a
 * session id, records the start time and logs a shop-start event with the EntryPointId and ItemId
 * that callers set. While the object is enabled, application pauses add up, and each processed
 * purchase reported by the backend inventory logs an item-focus event and updates IsPurchased. On
 * disable, it logs a shop-stop event with the total and pause-free durations, then clears all
 * session state, including the caller-set properties. The inventory subscription lasts from Start
 * to OnDestroy.
 */
namespace Selrolor.Zombicide.Services.AmplitudeSDK.Handlers
{
    using System;
    using System.Collections;

    using UnityEngine;
    using UnityEngine.Purchasing;

    using Selrolor.Zombicide;
    using Selrolor.Zombicide.Tools;
    using Selrolor.Zombicide.Backend;
    using Selrolor.Zombicide.Backend.Inventories;
    using Selrolor.Zombicide.Backend.Inventories.Purchases;

    using Events;


    public class AmplitudeShopEventsHandler : AmplitudeEventHandler
    {
        /// <summary>
        /// Read when the start event is logged one frame after enabling, and set back to null on
        /// disable, so callers set it before showing the shop.
        /// </summary>
        public string EntryPointId
        {
            get;
            set;
        }

        /// <summary>
        /// Set from purchase results and cleared on disable; it is reported in the stop event.
        /// </summary>
        public bool IsPurchased
        {
            get;
            set;
        }

        public string ItemId
        {
            get;
            set;
        }

        private bool isPaused;


        /// <summary>
        /// Becomes true only once the delayed show step has run. A disable before that logs no stop
        /// event.
        /// </summary>
        private bool isVisible;

        private DateTime pauseBeginTime;

        /// <summary>
        /// Whole seconds of pause added up since the session opened; both show and disable reset
        /// it.
        /// </summary>
        private int pauseSeconds;

        /// <summary>
        /// A value that uniquely identifies the current shop's session
        /// </summary>
        private string shopSessionId;

        private DateTime visitTime;

        private IBackendInventory inventroy;


        private void OnInventoryChanged(IBackendInventoryChanges inventoryChanges)
        {
            // Changes that are not purchase changes are ignored.
            var purchasesInventoryChanges = inventoryChanges as IBackendPurchaseInventoryChanges;
            if (purchasesInventoryChanges == null)
            {
                return;
            }

            bool purchaseProcessed = purchasesInventoryChanges.IsPurchaseProcessed;
            if (!purchaseProcessed)
            {
                return;
            }

            Exception purchaseError = purchasesInventoryChanges.PurchaseError;
            Product purchaseProduct = purchasesInventoryChanges.PurchaseProduct;

            // Only the product is passed, so State keeps its default value and the purchase flags
            // follow from that value.
            new AmplitudeShopItemFocusEvent
            {
                PurchaseProduct = purchaseProduct
            }.LogEvent();
            // Here purchaseProcessed is already true, so IsPurchased is true exactly when there is
            // no error. A later failed purchase in the same session sets it back to false.
            IsPurchased = purchaseProcessed && purchaseError == null;
        }

        private IEnumerator OnShowCoroutine()
        {
            yield return null;

            DateTime time = DateTime.UtcNow;
            isVisible = true;
            shopSessionId = IdGenerator.GenerateId();
            visitTime = time;
            // If the application is already paused when the session opens, the pause is timed from
            // the opening, so time until resume is subtracted.
            pauseBeginTime = isPaused ? time : default(DateTime);
            pauseSeconds = 0;
            {
                new AmplitudeShopStartEvent
                {
                    ShopSessionId = shopSessionId,
                    EntryPointId = EntryPointId,
                    ItemId = ItemId,
                }.LogEvent();
            }
        }


        #region UnityEvents

        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus == isPaused)
            {
                return;
            }

            DateTime currentTime = DateTime.UtcNow;
            isPaused = pauseStatus;

            if (isPaused)
            {
                pauseBeginTime = currentTime;
            }
            else
            {
                // Rounded to whole seconds; for example, pauses of 10.4 s and 9.6 s add 10 and 10.
                pauseSeconds += (int)Math.Round((currentTime - pauseBeginTime).TotalSeconds);
                pauseBeginTime = default(DateTime);
            }
        }


        private void OnEnable()
        {
            StartCoroutine(OnShowCoroutine());
        }


        private void OnDisable()
        {
            if (!isVisible)
            {
                return;
            }

            DateTime time = DateTime.UtcNow;
            // For example, a shop open 95 s with 20 s paused reports 95 and 75; both values are
            // floored at 0.
            int shopTime = Mathf.Max((int)Math.Round((time - visitTime).TotalSeconds), 0);
            int shopTimeNoPause = Mathf.Max(shopTime - pauseSeconds, 0);
            new AmplitudeShopStopEvent
            {
                ShopSessionId = shopSessionId,
                IsPurchased = IsPurchased,
                ShopVisitingDuration = shopTime,
                ShopActiveDuration = shopTimeNoPause,
            }.LogEvent();

            // The reset lets the next enable start a fresh session, and a second disable without a
            // show logs nothing.
            isVisible = false;
            shopSessionId = null;
            visitTime = default(DateTime);
            pauseBeginTime = default(DateTime);
            pauseSeconds = 0;
            EntryPointId = null;
            IsPurchased = false;
            ItemId = null;
        }


        private void Start()
        {
            // The inventory is fetched in Start, so inventory changes raised before Start are not
            // seen.
            inventroy = BackendManager.Instance.Data.Inventory;
            if (inventroy == null)
            {
                // Only a warning: start and stop events are still logged, but purchases go
                // unreported.
                Debug.LogWarning(Warning.GetMissingReferenceMsg(nameof(inventroy)), this);
            }

            if (inventroy != null)
            {
                inventroy.InventoryChanged += OnInventoryChanged;
                // Failures use the same handler, which logs an item-focus event for any processed
                // purchase whether or not it failed.
                inventroy.InventoryFailed += OnInventoryChanged;
            }
        }


        private void OnDestroy()
        {
            if (inventroy != null)
            {
                inventroy.InventoryChanged -= OnInventoryChanged;
                inventroy.InventoryFailed -= OnInventoryChanged;
            }
        }

        #endregion
    }
}
