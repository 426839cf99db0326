/*
 * Ignores the installed character; the result comes only from GameStateChecker.IsOutGame.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
	public class UICharacterIsOutGameAvailability : UIAvailability<ICharacter>
	{
		protected override bool GetAvailability()
		{
			return GameStateChecker.IsOutGame();
		}
	}
}
