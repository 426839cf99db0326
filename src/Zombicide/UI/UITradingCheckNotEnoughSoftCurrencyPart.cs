/*
 * Shows how much gold is needed to cover a currency shortfall for a buy or update. It keeps the
 * continuation callback so it can be run after an exchange. The part is active only when an
 * exchange price can be computed.
 */
using System;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Selrolor.Zombicide.UI {
	public class UITradingCheckNotEnoughSoftCurrencyPart : MonoBehaviour {
		#region Methods

		public void ShowPart(ITradable tradingItem, TradeOperation? tradeOperation, TradeMode? tradeMode, Action onExchange)
		{
			_onExchange = onExchange;

			// total is the missing amount of the price's currency: the price count minus the
			// amount of that currency held. For example, a price of 150 with 100 held gives 50.
			var total = 0;
			var localCurrency = Singleton<BackendManager>.Instance != null? Singleton<BackendManager>.Instance.Data.Currencies.GetValueSafely(ConstantsCurrencies.GetCurrencyId(ConstantsCurrencies.Currency.gold)): null;
			ICurrency missedCurrency = null;
			// If either the operation or the mode is null, missedCurrency stays null, so the part
			// hides itself.
			if(tradeOperation != null && tradeMode != null)
			{
				switch(tradeOperation)
				{
				case TradeOperation.Buy:
					var buyable = tradingItem as IBuyable;
					var buyablePrice = buyable != null? buyable.GetBuyPrice(tradeMode.Value): null;
					missedCurrency = buyablePrice != null? buyablePrice.Currency: null;
					total = buyablePrice != null? buyablePrice.Count - buyablePrice.Currency.Count: 0;
					break;
				case TradeOperation.Update:
					var updatable = tradingItem as IUpdatable;
					var updatablePrice = updatable != null? updatable.GetUpdatePrice(tradeMode.Value): null;
					missedCurrency = updatablePrice != null? updatablePrice.Currency: null;
					total = updatablePrice != null? updatablePrice.Count - updatablePrice.Currency.Count: 0;
					break;
				default:
					Debug.LogError("[UI] Warning for this operation is not suported", this);
					break;
				}
			}
			// The gold currency is asked what it costs to obtain total units of the missed
			// currency. A null result hides the part and skips installing data.
			var exchangePrice = missedCurrency != null? localCurrency.GetExchangePrice(missedCurrency.Id, total): null;
			gameObject.SetActive(exchangePrice != null);
			if(exchangePrice == null)
			{
				return;
			}
			// The explanation combines gold, the missed currency, the gold cost and the missing
			// amount for child views.
			var explanationData = new UICurrencyExchangeData(localCurrency, missedCurrency, exchangePrice.Count, total);
			UIContainer<ICurrency>.InstallInChildren(this, missedCurrency);
			UIContainer<UICurrencyExchangeData>.InstallInChildren(this, explanationData);
		}
		public void RestoreBreakedPromisedAction()
		{
			// Runs the callback given to the last ShowPart call, if one was given.
			if(_onExchange != null)
			{
				_onExchange();
			}
		}
		#endregion Methods
		#region Fields

		private Action _onExchange;

		#endregion Fields
	}
}
