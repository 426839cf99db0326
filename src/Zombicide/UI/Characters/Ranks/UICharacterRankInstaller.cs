/*
 * Binds the generic installer to character rank data with no extra behaviour.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Ranks
{
    public class UICharacterRankInstaller : UIInstaller<ICharacterRank>
	{
	}
}
