/*
 * Fire power text view for character levels; all of its behaviour comes from the shared fire power
 * text base.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
	public class UICharacterLevelFirePower : UICharacterFirePowerText
	{
	}
}
