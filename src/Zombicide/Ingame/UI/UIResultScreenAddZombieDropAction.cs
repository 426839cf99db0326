/*
 * Promised UI action on the result screen that credits the run's zombie drop amount to a backend
 * currency and resolves once the backend reports the inventory change.
 */
using System;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.DB;
using RSG;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIResultScreenAddZombieDropAction : UIDbPromisedAction<BoardGameProgressManager>
    {
        private const string ZOMBIE_DROP_CURRENCY_ID = "mn_food";

        [SerializeField] private Transform _uiBlockerContext;
        /// <summary>
        /// The UI blocker uses the assigned context transform when one is set, otherwise this
        /// component's own transform.
        /// </summary>
        protected override UnityEngine.Object GetContext()
        {
            return null != _uiBlockerContext ? _uiBlockerContext : transform;
        }
        
        protected override IPromise GetPromise()
        {
            IPromise result = null;
            IPromise<IBackendInventoryChanges> itemChangesPromise = null;


            // Yields null when the currency is missing from backend data.
            var currency = BackendHelpers.GetValueSafely(Singleton<BackendManager>.Instance.Data.Currencies, ZOMBIE_DROP_CURRENCY_ID, null);
            var addableCurrency = currency as IAddable;
            // If the currency is absent or not addable, the promise stays null and null is
            // returned.
            itemChangesPromise = addableCurrency?.Add(Data.ZombieDropIngame);
            if (null != itemChangesPromise)
            {
                // Maps the change result to a plain resolved promise, dropping the change data.
                result = itemChangesPromise.Then(r => Promise.Resolved());
            }


            return result;
        }

        protected override void OnResolved()
        {
            base.OnResolved();
        }

        /// <summary>
        /// Logs the failure with the data item and the error before the base handling runs.
        /// </summary>
        protected override void OnRejected(Exception e)
        {
            Debug.LogError($"[UI][DB][Action] Refilling falied for '{Data}' with Error = {e}", this);
            base.OnRejected(e);
        }
    }
}
