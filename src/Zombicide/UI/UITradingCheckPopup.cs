/*
 * Opens the trading check window and passes the trade details to its soft-currency part. Every
 * argument is optional; with the defaults, the part receives nulls and hides itself.
 */
using System;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.UI {
	public class UITradingCheckPopup : MonoBehaviour {
		#region Methods

		public void ShowPopup(ITradable tradingItem = null, TradeOperation? tradeOperation = null, TradeMode? tradeMode = null, Action onExchange = null)
		{
			var instance = UIWindowsManager.Instance;
			if(instance != null)
			{
				var window = instance.Open(UIWindowID.traiding_check);
				// Inactive children are included, because the part switches its own active state
				// and may be hidden from an earlier show.
				var softCurrencyPart = window != null? window.GetComponentInChildren<UITradingCheckNotEnoughSoftCurrencyPart>(true): null;
				if(softCurrencyPart != null)
				{
					softCurrencyPart.ShowPart(tradingItem, tradeOperation, tradeMode, onExchange);
				}
			}
		}
		#endregion Methods
	}
}
