/*
 * Shows the variant that matches the trade status of Data for the configured operation,
 * re-checking a Pending status after a delay.
 */
using JetBrains.Annotations;
using Selrolor.Zombicide.Backend.Types;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Trading
	{
	[Serializable]
	public sealed class UIDbTradeStatusSwitchVariant : UISwitchVarian<TradeStatus> { }

	public class UIDbTradeStatusSwitch<T> : UISwitch<T, TradeStatus>
		{
		[SerializeField]
		private TradeOperation tradeOperation;

		[SerializeField]
		public UIDbTradeStatusSwitchVariant[] variants;

		/// <summary>
		/// Written by GetValue; only a Pending value enables polling in Update.
		/// </summary>
		private TradeStatus lastStatus;

		private float nextUpdateTime;

		public override void Refresh()
			{
			base.Refresh();
			// Unscaled time keeps the delay running when the game time scale is zero.
			nextUpdateTime = Time.unscaledTime + 1f;
			}

		protected sealed override UISwitchVarian<TradeStatus>[] GetVariants()
			{
			return variants;
			}

		protected sealed override TradeStatus GetValue()
			{
			lastStatus = UIDbTradeHelpers.GetTradeState(Data, tradeOperation, null).Status;
			return lastStatus;
			}

		private void Update()
			{
			if (lastStatus != TradeStatus.Pending)
				{
				return;
				}
			var time = Time.unscaledTime;
			if (time < nextUpdateTime)
				{
				return;
				}
			// If the status is unchanged after the deadline, it is queried again next frame, since
			// only Refresh moves the deadline.
			var status = UIDbTradeHelpers.GetTradeState(Data, tradeOperation, null).Status;
			if (status != lastStatus)
				{
				Refresh();
				}
			}
		}
	}
