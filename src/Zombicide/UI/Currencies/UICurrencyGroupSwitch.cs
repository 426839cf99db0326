/*
 * Selects a UISwitch variant by the installed currency's group, and falls back to the currencies
 * group when no data is installed.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Currencies
{
	public class UICurrencyGroupSwitch : UISwitch<ICurrency, ConstantsCurrencies.Group>
	{
		protected override ConstantsCurrencies.Group GetValue()
		{
			return (!(base.Data != null)) ? ConstantsCurrencies.Group.currencies : base.Data.Group;
		}

		protected override UISwitchVarian<ConstantsCurrencies.Group>[] GetVariants()
		{
			return this.variants;
		}

		[SerializeField]
		private UICurrencyGroupSwitch.UICurrencyGroupSwitchVarian[] variants;

		/// <summary>
		/// Empty concrete subclass that gives the Inspector a non-generic type for the variants
		/// array.
		/// </summary>
		[Serializable]
		public sealed class UICurrencyGroupSwitchVarian : UISwitchVarian<ConstantsCurrencies.Group>
		{
		}
	}
}
