/*
 * Builds the resource path of an extra-action icon from the skill's icon name, or returns empty
 * without a skill.
 */
namespace Selrolor.Zombicide.UI
{
	using Selrolor.Zombicide.Backend;
	using Selrolor.Zombicide.Backend.Types;

	public class UICharacterActionIcon : UIResourcesImageView<ISkill>
	{
		protected override string GetImagePath()
		{
			return this.Data != null ? "Graphics/Skills/ExtraActionIcons/" + this.Data.Icon : string.Empty;
		}
	}
}
