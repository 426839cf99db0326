/*
 * Resolves the rarity background image for the installed currency from its rarity id, and returns
 * an empty path when either the data or its rarity is null.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Constants;

namespace Selrolor.Zombicide.UI.Currencies
{
	public class UICurrencyRarityImage : UIResourcesImageView<ICurrency>
	{
		protected override string GetImagePath()
		{
			if (base.Data == null)
			{
				return string.Empty;
			}
			if (base.Data.Rarity == null)
			{
				return string.Empty;
			}
			return UIRarityConstants.GetCurrencyRarityBackgroundUri(base.Data.Rarity.Id);
		}
	}
}
