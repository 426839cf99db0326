/*
 * Displays the exchange's ToCount in the view's text, formatted by UINumbersConverter.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI
{
	public class UICurrencyExchangeMissingValue : UITextView<UICurrencyExchangeData>
	{
		public override void Refresh()
		{
			if (base.UIText != null)
			{
				base.UIText.Format(UINumbersConverter.Convert(base.Data.ToCount));
			}
		}
	}
}
