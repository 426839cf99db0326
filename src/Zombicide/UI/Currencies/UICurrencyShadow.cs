/*
 * Resolves a currency's shadow image path. Null data and character-group currencies both get an
 * empty path, and every other group uses the currency id.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.UI.Constants;

namespace Selrolor.Zombicide.UI.Currencies
{
	public class UICurrencyShadow : UIResourcesImageView<ICurrency>
	{
		protected override string GetImagePath()
		{
			if (base.Data == null)
			{
				return string.Empty;
			}
			return (base.Data.Group != ConstantsCurrencies.Group.characters) ? UICurrenciesConstants.GetCurrencyShadowUri(base.Data.Id) : string.Empty;
		}
	}
}
