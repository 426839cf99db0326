/*
 * True only when the character's rarity info exists and equals legendary; missing data or missing
 * rarity gives false.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.UI.Characters
{
	public class UICharacterIsLegendaryRarity : UIAvailability<ICharacterStaticInfo>
	{
		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}
			
			return Data.Rarity != null && Data.Rarity.Rarity == Zombicide.Constants.ConstantsRarities.Rarities.legendary;
		}
	}
}
