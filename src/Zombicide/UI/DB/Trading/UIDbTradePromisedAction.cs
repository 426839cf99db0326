/*
 * Runs a buy, update or sell on Data as a promised UI action and passes the resulting inventory
 * changes to resolution handlers. Execution first checks funds. When they fall short, it fires the
 * not-allowed event and opens a trading-check popup that can call Execute again; otherwise it
 * continues to the base execution. GetPromise starts the trade and stores its changes in
 * LastResult, which OnResolved exposes through the static CurrentResult only while the base
 * handlers run.
 */
using JetBrains.Annotations;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.DB.Trading
	{
	public abstract class UIDbTradePromisedAction : UIDbPromisedAction
		{
		[SerializeField]
		private TradeMode tradeMode;
		[SerializeField]
		private TradeOperation tradeOperation;

		[Inject]
		protected UITradingCheckPopup TradingCheckPopup { get; set; }

		protected UIDbTradePromisedActionResult LastResult { get; set; }

		/// <summary>
		/// Shared by all trade actions and set only during OnResolved. The previous value is
		/// restored afterwards, so a resolution nested inside another's handlers leaves the outer
		/// result in place.
		/// </summary>
		public static UIDbTradePromisedActionResult CurrentResult { get; private set; }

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

		protected override void OnResolved()
			{
			var prevResult = CurrentResult;
			CurrentResult = LastResult;
			// Cleared before the handlers run so that a later resolution cannot publish this
			// result again.
			LastResult = default(UIDbTradePromisedActionResult);
			base.OnResolved();
			CurrentResult = prevResult;
			}

		protected override void OnRejected(System.Exception e)
			{
			LastResult = default(UIDbTradePromisedActionResult);
			base.OnRejected(e);
			}
		}

	public class UIDbTradePromisedAction<T> : UIDbTradePromisedAction, System.IDisposable, IUIContainer<T>
		{
		private T data;

		[NotNull]
		public T Data
			{
			get { return data; }
			set { Install(value); }
			}

		public virtual void Dispose()
			{
			Install(default(T));
			}

		public virtual void Install([NotNull] T value)
			{
			data = value;
			}

		protected override void Execution()
			{
			// Starts true, so an unsupported operation is logged but still proceeds to
			// base.Execution.
			var availability = true;
			switch (TradeOperation)
				{
				case TradeOperation.Buy:
					var buyable = Data as IBuyable;
					// Data that lacks the matching interface counts as lacking funds.
					availability = buyable != null && buyable.GetBuyPossibilityState(TradeMode).IsFundsAvailable;
					break;

				case TradeOperation.Update:
					var updatable = Data as IUpdatable;
					availability = updatable != null && updatable.GetUpdatePossibilityState(TradeMode).IsFundsAvailable;
					break;

				case TradeOperation.Sell:
					var sellable = Data as ISellable;
					availability = sellable != null && sellable.GetSellPossibilityState(TradeMode).IsFundsAvailable;
					break;

				default:
					Debug.LogError("[UI][DB][Action] Selected unsupported trading operation", this);
					break;
				}

			if (!availability)
				{
				onExecutionNotAllowed.Invoke();
				// Resolved lazily from the scene container when injection left it unset; if no
				// popup is found, only the event fires.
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
				return;
				}

			base.Execution();
			}

		[CanBeNull]
		protected override IPromise GetPromise()
			{
			// Stays null for an unsupported operation or when Data lacks the needed interface.
			IPromise result = null;
			IPromise<IBackendInventoryChanges> action = null;
			switch (TradeOperation)
				{
				case TradeOperation.Buy:
					var buyable = Data as IBuyable;
					action = buyable != null ? buyable.Buy(TradeMode) : null;
					break;

				case TradeOperation.Update:
					var updatable = Data as IUpdatable;
					action = updatable != null ? updatable.Update(TradeMode) : null;
					break;

				case TradeOperation.Sell:
					var sellable = Data as ISellable;
					action = sellable != null ? sellable.Sell(TradeMode) : null;
					break;

				default:
					Debug.LogError("[UI][DB][Action] Selected unsupported trading operation", this);
					break;
				}
			if (action != null)
				{
				// Turns the typed backend promise into a plain IPromise, recording this action and
				// its inventory changes before resolving.
				result = action.Then(r =>
				{
					LastResult = new UIDbTradePromisedActionResult(this, r);
					return Promise.Resolved();
				});
				}

			return result;
			}

		protected override void OnRejected(System.Exception e)
			{
			Debug.LogError(string.Format("[UI][DB][Action] Trading operation '{2}' in mode '{3}' falied for '{1}' with Error = {0}", e, Data, TradeOperation, TradeMode), this);
			base.OnRejected(e);
			}
		}

	/// <summary>
	/// Pairs the action that ran with its inventory changes; the default value has both fields
	/// null.
	/// </summary>
	public struct UIDbTradePromisedActionResult
		{
		public readonly IUIAction Action;
		public readonly IBackendInventoryChanges Result;

		public UIDbTradePromisedActionResult(IUIAction action, IBackendInventoryChanges result)
			{
			Action = action;
			Result = result;
			}
		}
	}
