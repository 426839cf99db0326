/*
 * Runs a refill of the bound Data through the base promised-action flow, and refuses to start when
 * the refillable reports nothing produced. Execution checks ProducedCount only when the action is
 * idle or may run concurrently. At zero it fires onExecutionNotAllowed and stops. GetPromise
 * requests a pessimistic refill and drops the returned inventory changes. Failures are logged
 * before the base rejection handling.
 */
using System;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Refilling;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Inventories.Refilling
{
    public class UIDbRefillPromisedAction<T> : UIDbPromisedAction<T>
    {
        public UIDbRefillPromisedAction()
        {
        }

        protected override void Execution()
        {
            // If an execution is already running and overlap is not allowed, the produced-count
            // check is skipped and the base decides.
            bool checkForPossibility = IsExecuted == false || IsSimultaneousExecutionAllowed();

            if(checkForPossibility)
            {
                IBackendRefillable refillable = Data as IBackendRefillable;
                if(refillable != null)
                {
                    if(refillable.GetRefillStatus().ProducedCount == 0)
                    {
                        onExecutionNotAllowed.Invoke();
                        return;
                    }
                }
            }

            base.Execution();
        }

        protected override IPromise GetPromise()
        {
            IPromise promise = null;

            // Null when Data is not refillable, so GetPromise then returns null.
            IPromise<IBackendInventoryChanges> refillPromise = (Data as IBackendRefillable)?.Refill(BackendInventoryOperationMode.Pessimistic);
            if (refillPromise != null)
            {
                promise = refillPromise.Then(r =>
                {
                    // The inventory changes are discarded; only completion is reported.
                    return Promise.Resolved();
                });
            }

            return promise;
        }

        protected override void OnResolved()
        {
            base.OnResolved();
        }

        protected override void OnRejected(Exception e)
        {
            UnityEngine.Debug.LogError($"[UI][DB][Action] Refilling falied for '{Data}' with Error = {e}", this);
            base.OnRejected(e);
        }
    }

}
