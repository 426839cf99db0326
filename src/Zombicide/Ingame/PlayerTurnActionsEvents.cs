/*
 * Holds hooks that action code can raise for single door openings, single moves and the start of
 * attack targeting.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.BoardTokens;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Zombies;

namespace Selrolor.Zombicide.Ingame {
	
	public class PlayerTurnActionsEvents {

		/// <summary>
		/// Each field starts as an empty delegate, so invoking it needs no null check.
		/// </summary>
		public Action<BoardCharacter, BoardToken, bool> OnSingleOpeningPerformed = delegate(BoardCharacter character, BoardToken token, bool arg3) {};
		public Action<BoardCharacter, BoardZone, BoardZone> OnSingleMovePerformed = delegate(BoardCharacter character, BoardZone zone, BoardZone arg3) {};
		public Action<List<BoardZombie>> OnAttackTargetingStarted = delegate(List<BoardZombie> list) {};
	
	}
}
