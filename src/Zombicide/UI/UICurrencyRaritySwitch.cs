/*
 * Selects a UISwitch variant by the installed currency's rarity, and falls back to common when the
 * data or its rarity is null.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using System;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UICurrencyRaritySwitch : UISwitch<ICurrency, ConstantsRarities.Rarities>
	{
		protected override ConstantsRarities.Rarities GetValue()
		{
			if (base.Data == null || base.Data.Rarity == null)
			{
				return ConstantsRarities.Rarities.common;
			}
			return base.Data.Rarity.Rarity;
		}

		protected override UISwitchVarian<ConstantsRarities.Rarities>[] GetVariants()
		{
			return this._variants;
		}

		[SerializeField]
		private UICurrencyRaritySwitch.UIRarityVarian[] _variants;

		/// <summary>
		/// Empty concrete subclass that gives the Inspector a non-generic type for the variants
		/// array.
		/// </summary>
		[Serializable]
		public sealed class UIRarityVarian : UISwitchVarian<ConstantsRarities.Rarities>
		{
		}
	}
}
