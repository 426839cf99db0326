/*
 * Binds the generic database trade promised action to character ranks, adding no behaviour of its
 * own.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Buildings.Levels
{
	public class UICharacterRankUpdateTradePromisedAction : UIDbTradePromisedAction<ICharacterRank>
	{
        
    }
}
