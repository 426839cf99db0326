/*
 * Checks whether Data can pay for the configured trade and, instead of trading itself, reports the
 * outcome through two serialized events. When funds are short, it also opens the trading-check
 * popup and passes Execute so that the check can run again from the popup. Subclasses can override
 * GetExecutionAllowed to change the rule.
 */
using JetBrains.Annotations;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Selrolor.Zombicide.UI.DB.Trading
	{
	public abstract class UIDbTradeTradingCheckAction<T> : UIAction<T>
		{
		[SerializeField]
		private TradeMode tradeMode;
		[SerializeField]
		private TradeOperation tradeOperation;

		[SerializeField]
		private UnityEvent onExecutionAllowed;
		[SerializeField]
		protected UnityEvent onExecutionNotAllowed;

		[Inject]
		protected UITradingCheckPopup TradingCheckPopup { get; set; }

		public TradeMode TradeMode
			{
			get { return tradeMode; }
			set { tradeMode = value; }
			}

		public TradeOperation TradeOperation
			{
			get { return tradeOperation; }
			set { tradeOperation = value; }
			}

		public UnityEvent OnExecutionAllowedEvent
			{
			get { return onExecutionAllowed; }
			}

		public UnityEvent OnExecutionNotAllowedEvent
			{
			get { return onExecutionNotAllowed; }
			}

		[Pure]
		protected virtual bool GetExecutionAllowed()
			{
			// Stays true for an unsupported operation, which is logged but treated as allowed.
			var result = true;
			switch (TradeOperation)
				{
				case TradeOperation.Buy:
					var buyable = Data as IBuyable;
					// Data that lacks IBuyable counts as not allowed, the same as insufficient
					// funds.
					result = buyable != null && buyable.GetBuyPossibilityState(TradeMode).IsFundsAvailable;
					break;

				case TradeOperation.Update:
					var updatable = Data as IUpdatable;
					result = updatable != null && updatable.GetUpdatePossibilityState(TradeMode).IsFundsAvailable;
					break;

				case TradeOperation.Sell:
					var sellable = Data as ISellable;
					result = sellable != null && sellable.GetSellPossibilityState(TradeMode).IsFundsAvailable;
					break;

				default:
					Debug.LogError("[UI][DB][Action] Selected unsupported trading operation", this);
					break;
				}
			return result;
			}

		protected override void Execution()
			{
			if (GetExecutionAllowed())
				{
				onExecutionAllowed.Invoke();
				}
			else
				{
				onExecutionNotAllowed.Invoke();
				// Injection may have left the popup unset; the container lookup fills it once, and
				// if no popup is found, only the not-allowed event fires.
				if (null == TradingCheckPopup)
					{
					var container = ZenjectLocator.GetContainer(this);
					if (container != null)
						{
						TradingCheckPopup = container.TryResolve<UITradingCheckPopup>();
						}
					}
				if (TradingCheckPopup != null)
					{
					TradingCheckPopup.ShowPopup(Data as ITradable, TradeOperation, TradeMode, Execute);
					}
				}
			}
		}
	}
