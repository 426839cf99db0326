/*
 * Reports available only when the installed currency has a rarity and that rarity is legendary;
 * null data or a null rarity gives false.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Currencies
{
	public class UICurrencyLegendaryAvailability : UIAvailability<ICurrency>
	{
		protected override bool GetAvailability()
		{
			return base.Data != null && base.Data.Rarity != null && base.Data.Rarity.Rarity == ConstantsRarities.Rarities.legendary;
		}
	}
}
