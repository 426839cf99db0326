/*
 * Loads an ability level's icon image, building the resource path from the level's "icon"
 * property.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public class UICharacterAbilityIcon : UIResourcesImageView<IAbilityLevel>
	{
		protected override string GetImagePath()
		{
			// With no data the path is empty.
			return (Data != null) ? "Graphics/Skills/AbilitiesIcons/" + Data.Properties.GetStringSafely("icon") : string.Empty;
		}
	}
}
