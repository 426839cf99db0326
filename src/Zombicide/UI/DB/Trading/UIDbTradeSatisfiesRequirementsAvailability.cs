/*
 * Reports availability from whether the trade possibility state for Data, the configured operation
 * and the mode satisfies its requirements.
 */
using JetBrains.Annotations;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Trading
	{
	public class UIDbTradeSatisfiesRequirementsAvailability<T> : UIAvailability<T>
		{
		[SerializeField]
		private TradeMode tradeMode;
		[SerializeField]
		private TradePurchaseOperation tradeOperation;

		public TradeMode TradeMode
			{
			get { return tradeMode; }
			set { tradeMode = value; }
			}

		public TradePurchaseOperation TradeOperation
			{
			get { return tradeOperation; }
			set { tradeOperation = value; }
			}

		protected override bool GetAvailability()
			{
			// The cast converts by underlying value, so each TradePurchaseOperation member must
			// equal the TradeOperation member it stands for.
			return UIDbTradeHelpers.GetTradePossibilityState(Data, (Selrolor.Zombicide.Backend.Types.TradeOperation)tradeOperation, tradeMode, this).IsSatisfiesRequirements;
			}
		}
	}
