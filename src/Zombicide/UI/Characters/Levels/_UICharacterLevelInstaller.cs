/*
 * Plain container for character levels; all installation behaviour comes from the generic
 * container base.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
    public sealed class _UICharacterLevelInstaller : UIContainer<ICharacterLevel>
	{
	}
}
