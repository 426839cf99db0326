/*
 * Buyable means not yet in the inventory and marked as paid in static info; owned characters, free
 * characters and missing data all give false.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters
{
	public class UICharacterIsPossibleToBuyAvailability : UIAvailability<IBackendCharacter>
	{
		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}
			
			return !Data.IsInInventory && Data.StaticInfo.IsPaid;
		}
	}
}
