/*
 * Reports whether a character's rank trade meets its requirements.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Characters
{
	public class UICharacterRankUpdateSatisfiesRequirementsAvailability : UIDbTradeSatisfiesRequirementsAvailability<ICharacter>
    {
		protected override bool GetAvailability()
        {
		    // Casts the inherited TradeOperation to the backend enum and checks the character's
		    // rank, not the character itself.
		    return UIDbTradeHelpers.GetTradePossibilityState(Data.Rank, (Selrolor.Zombicide.Backend.Types.TradeOperation)TradeOperation, TradeMode, this).IsSatisfiesRequirements;
        }
    }
}
