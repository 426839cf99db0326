/*
 * Runs an in-app purchase as a promised action and exposes its outcome. While the purchase is in
 * flight, the abstract base tells the injected ProjectReconnector to ignore the next application
 * pause, and it clears that flag on either outcome. On success it publishes the instance's
 * LastResult as the static CurrentResult, so handlers run by base.OnResolved can read it. The
 * generic subclass holds Data, calls IPurchasable.Purchase and stores the returned changes in
 * LastResult before resolving.
 */
using System;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Loading;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.DB.Trading
{
    public abstract class UIDbPurchasePromisedAction : UIDbPromisedAction
    {
        [Inject]
        private ProjectReconnector projectReconnecter;

        protected UIDbPurchasePromisedAction()
        {

        }

        /// <summary>
        /// Set by the purchase continuation and cleared once resolution or rejection has been
        /// handled.
        /// </summary>
        protected UIDbTradePromisedActionResult LastResult { get; set; }

        /// <summary>
        /// Holds this action's result only while base.OnResolved runs, then goes back to the
        /// previous value. A nested resolution inside those handlers therefore leaves the outer
        /// value in place.
        /// </summary>
        public static UIDbTradePromisedActionResult CurrentResult { get; private set; }

        protected override bool IsCriticalAction()
        {
            return false;
        }

        protected override void OnExecution(IPromise promise)
        {
            if (projectReconnecter != null)
            {
                projectReconnecter.IgnoreNextApplicationPause = true;
            }

            base.OnExecution(promise);
        }

        protected override void OnResolved()
        {
            if (projectReconnecter != null)
            {
                projectReconnecter.IgnoreNextApplicationPause = false;
            }

            var lastProcessedResult = CurrentResult;
            CurrentResult = LastResult;
            // Cleared before the handlers run, so a later purchase never sees this result again.
            LastResult = default(UIDbTradePromisedActionResult);

            base.OnResolved();

            CurrentResult = lastProcessedResult;
        }

        protected override void OnRejected(Exception e)
        {
            if (projectReconnecter != null)
            {
                projectReconnecter.IgnoreNextApplicationPause = false;
            }

            LastResult = default(UIDbTradePromisedActionResult);

            base.OnRejected(e);
        }
    }

    public class UIDbPurchasePromisedAction<T> : UIDbPurchasePromisedAction, IUIContainer<T>
    {
        public T Data { get { return this.data; } set { Install(value); } }

        T data;

        public UIDbPurchasePromisedAction()
        {
        }


        /// <summary>
        /// Unbinds by installing the default of T.
        /// </summary>
        public virtual void Dispose()
        {
            Install(default(T));
        }

        public virtual void Install(T value)
        {
            this.data = value;
        }

        protected override IPromise GetPromise()
        {
            IPromise promise = null;
            // Null when Data is not IPurchasable; GetPromise then returns null.
            IPromise<IBackendInventoryChanges> purchasePromise = (Data as IPurchasable)?.Purchase();

            if(purchasePromise != null)
            {
                promise = purchasePromise.Then(r =>
                {
                    // Runs before the chained promise resolves, so LastResult is ready when
                    // OnResolved publishes it.
                    LastResult = new UIDbTradePromisedActionResult(this, r);

                    return Promise.Resolved();
                });
            }

            return promise;
        }

        protected override void OnRejected(Exception e)
        {
            UnityEngine.Debug.LogError($"[UI][DB][Action] Purchasing operation falied for '{Data}' with Error = {e}", this);

            base.OnRejected(e);
        }
    }

}
