/*
 * True when the installed level's stats grant two hands; false with no data.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
	public class UICharacterLevelTwoHandsAvailability : UIAvailability<ICharacterLevel>
	{
		protected override bool GetAvailability()
		{
			return Data != null && Data.Stats.TwoHands;
		}
	}
}
