/*
 * Reports availability only when a price exists for the configured purchase operation and mode and
 * that price marks a video as present; the operation is cast by numeric value.
 */
using JetBrains.Annotations;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Trading
	{
	public class UIDbTradeVideoPresentAvailability<T> : UIAvailability<T>
		{
		[SerializeField]
		private TradeMode tradeMode;
		[SerializeField]
		private TradePurchaseOperation tradeOperation;

		protected sealed override bool GetAvailability()
			{
			var price = UIDbTradeHelpers.GetPrice(Data, (TradeOperation)tradeOperation, tradeMode, this);
			return price != null && price.IsVideoPresent;
			}
		}
	}
