/*
 * When the action executes, it calls Refresh on each counter in the list injected under the
 * top_bar id, walking the list from its end. A null or empty list first logs a missing-reference
 * warning.
 */
using Selrolor.Zombicide.UI.Constants;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI.Currencies
{
	public sealed class UICurrencyCountRefreshAction : UIAction
	{
		protected override void Execution()
		{
			if (this.uiTobBarCurrenciesCounters == null || this.uiTobBarCurrenciesCounters.Count == 0)
			{
				Debug.LogWarning(UIAssertsMessages.GetMissingReferenceMsg("uiTobBarCurrenciesCounters"), this);
			}
			for (int i = this.uiTobBarCurrenciesCounters.Count - 1; i >= 0; i--)
			{
				this.uiTobBarCurrenciesCounters[i].Refresh();
			}
		}

		[SerializeField]
		[Inject(Id = "top_bar")]
		private List<UICurrencyCount> uiTobBarCurrenciesCounters;
	}
}
