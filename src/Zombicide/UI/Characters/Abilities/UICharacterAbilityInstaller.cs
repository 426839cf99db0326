/*
 * Generic installer base specialised for ability levels, with no behaviour of its own.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Abilities
{
	public class UICharacterAbilityInstaller : UIInstaller<IAbilityLevel>
	{
	}
}
