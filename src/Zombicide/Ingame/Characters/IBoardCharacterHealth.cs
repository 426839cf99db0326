/*
 * Health of a board character, with events raised with the character and an int when it is hit or
 * gains health.
 */
using System;

namespace Selrolor.Zombicide.Ingame.Characters
{
	public interface IBoardCharacterHealth
	{
		bool IsInjured { get; }
		bool IsDead { get; }
		int InitialHealth { get; }
		int BoardHealth { get; }

		event Action<IBoardCharacter, int> OnGotHit;
		event Action<IBoardCharacter, int> OnGotHealth;
	}
}
