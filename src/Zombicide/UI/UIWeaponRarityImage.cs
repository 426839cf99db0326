/*
 * Picks a rarity background image path for a weapon's static info. The path is empty when data or
 * rarity is missing. The old type gets the weapon rarity background; any other type gets the
 * character rarity background for the same rarity ID.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using Selrolor.Zombicide.UI.Constants;

namespace Selrolor.Zombicide.UI
{
	public class UIWeaponRarityImage : UIResourcesImageView<IWeaponStaticInfo>
	{
		enum Type
		{
			old,
			fresh
		}

		[SerializeField] private Type type;

		protected override string GetImagePath()
		{
			if (Data == null)
			{
				return string.Empty;
			}
			if (Data.Rarity == null)
			{
				return string.Empty;
			}
			if (type == Type.old)
			{
				return UIRarityConstants.GetWeaponRarityBackgroundUri(Data.Rarity.Id);
			}
			return UIRarityConstants.GetCharacterRarityBackgroundUri(Data.Rarity.Id);
		}
	}
}
