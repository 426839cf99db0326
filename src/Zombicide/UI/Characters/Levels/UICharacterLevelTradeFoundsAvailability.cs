/*
 * Checks whether funds cover a character level's trade, and also refreshes whenever the component
 * is enabled.
 */
using Selrolor.Zombicide.UI.DB.Trading;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelTradeFoundsAvailability : UIDbTradeFundsAvailability<ICharacterLevel>
	{
		protected override bool IsRefreshableOnEnable()
		{
			return true;
		}
	}
}
