/*
 * Binds the generic trade trading-check action to character ranks.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI
{
	public class UICharacterRankUpdateTradeTradingCheck : UIDbTradeTradingCheckAction<ICharacterRank>
	{
        
    }
}
