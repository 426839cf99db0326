/*
 * A character on the board, adding skills, health and action point info to ICharacter.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Characters;

namespace Selrolor.Zombicide.Ingame
{
	public interface IBoardCharacter : ICharacter
	{
		BoardCharacterSkills Skills { get; }
		IBoardCharacterHealth Health { get; }
		IActionPointsInfo ActionPointsInfo { get; }
	}
}
