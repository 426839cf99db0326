/*
 * Binds the generic trade funds availability check to character ranks.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Characters.Ranks
{
	public class UICharacterRankFoundsAvailability : UIDbTradeFundsAvailability<ICharacterRank>
	{
	}
}
