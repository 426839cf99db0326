/*
 * Shows the exchange's FromCount as text and, when trackFundsAvailability is on, tints it with the
 * funds-unavailable color whenever the source currency holds less than that count. The source
 * currency is registered with AddSender on install and removed on uninstall, so its changes can
 * drive refreshes.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Constants;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
	public class UICurrencyExchangeCost : UITextView<UICurrencyExchangeData>
	{
		protected override void OnInstall(UICurrencyExchangeData value)
		{
			base.OnInstall(value);
			this.trackedCurrency = base.Data.FromCurrency;
			base.AddSender(this.trackedCurrency);
		}

		protected override void OnUninstall(UICurrencyExchangeData value)
		{
			base.OnUninstall(value);
			base.RemoveSender(this.trackedCurrency);
			this.trackedCurrency = null;
		}

		public override void Refresh()
		{
			if (base.UIText != null)
			{
				base.UIText.Format(UINumbersConverter.Convert(base.Data.FromCount));
				if (this.trackFundsAvailability)
				{
					// The text's first color is captured once, so it can be restored when funds
					// become sufficient.
					if (this.originalColor == null)
					{
						this.originalColor = new Color?(base.UIText.color);
					}
					// A null source currency counts as affordable.
					bool hasFunds = base.Data.FromCurrency == null || base.Data.FromCount <= base.Data.FromCurrency.Count;
					base.UIText.color = ((!hasFunds) ? UITradingConstants.FUNDS_UNAVAILABLE_COLOR : this.originalColor.Value);
				}
			}
		}

		private Color? originalColor;

		private ICurrency trackedCurrency;

		[SerializeField]
		private bool trackFundsAvailability = true;
	}
}
