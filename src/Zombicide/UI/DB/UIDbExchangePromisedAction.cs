/*
 * Exchanges Exchengable for ExchangeToCount of ExchangeToCurrency as a promised action. Execution
 * first asks whether funds allow this exchange. If they do not, or there is nothing to exchange,
 * it fires onExecutionNotAllowed, shows the trading check popup and stops. GetPromise calls
 * Exchange and maps the inventory changes to a plain promise. Failures are logged before the base
 * rejection handling.
 */
using System;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using Zenject;

namespace Selrolor.Zombicide.UI.DB
{
    public abstract class UIDbExchangePromisedAction<T> : UIDbPromisedAction<T>
    {
        [Inject]
        protected UITradingCheckPopup TradingCheckPopup { get; set; }


        protected abstract IExchangable Exchengable { get; }
        protected abstract string ExchangeToCurrency { get; }
        protected abstract int ExchangeToCount { get; }


        protected UIDbExchangePromisedAction()
        {
        }

        protected override void Execution()
        {
            bool isExchangePossible = true;

            IExchangable exchangable = Exchengable;
            isExchangePossible = exchangable != null && exchangable.GetExchangePossibilityState(ExchangeToCurrency, ExchangeToCount).IsFundsAvailable;

            if (isExchangePossible == false)
            {
                onExecutionNotAllowed.Invoke();

                // If injection left the popup unset, it is resolved from this object's Zenject
                // container and kept in the property for later calls. Without a container or
                // binding, nothing is shown.
                if (TradingCheckPopup == null)
                {
                    DiContainer container = ZenjectLocator.GetContainer(this);
                    if (container != null)
                    {
                        TradingCheckPopup = container.TryResolve<UITradingCheckPopup>();
                    }
                }

                if (TradingCheckPopup != null)
                {
                    TradingCheckPopup.ShowPopup(Exchengable);
                }

                return;
            }

            base.Execution();
        }

        protected override IPromise GetPromise()
        {
            IPromise promise = null;

            IPromise<IBackendInventoryChanges> exchangePromise = null;

            IExchangable exchangable = Exchengable;
            if (exchangable != null)
            {
                // The target currency and count are read again here rather than reused from the
                // check in Execution.
                exchangePromise = exchangable.Exchange(ExchangeToCurrency, ExchangeToCount);
            }

            if (exchangePromise != null)
            {
                promise = exchangePromise.Then(r =>
                {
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
            UnityEngine.Debug.LogError($"[UI][DB][Action] Exchanging falied for '{Data}' with Error = {e}", this);

            base.OnRejected(e);
        }
    }

}
