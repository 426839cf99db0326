/*
 * Tracks which living characters stand in the zone under an exit token and raises OnCharacterEnter
 * or OnCharacterExit as that set changes. The token starts inactive. Activate shows it, checks
 * once, then subscribes the check to each player turn start and each character action end.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.BoardTokens;
using Selrolor.Zombicide.Ingame.Missions.Goals;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Map
{
	public class BoardExitToken : BoardToken, IGoalActivate
	{
		private readonly List<IBoardCharacter> _exitCharacters = new List<IBoardCharacter>();

		public event Action<IBoardCharacter> OnCharacterEnter;
		public event Action<IBoardCharacter> OnCharacterExit;

		private void Awake()
		{
			gameObject.SetActive(false);
		}

		public void Activate()
		{
			BoardZone zone = GetZone();
			if (null == zone)
			{
				return;
			}
			
			gameObject.SetActive(true);
			CheckExitZone();
			
			BoardGameController.Instance.OnPlayerTurnStart += CheckExitZone;
			BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd += CheckExitZone;
		}
		
		private void CheckExitZone()
		{
			BoardZone zone = GetZone();
			if (null == zone)
			{
				return;
			}
			
			List<BoardCharacter> zoneCharacters = zone.GetZoneCharacters();

			// Iterates a copy so removals don't disturb the loop; anyone no longer in the zone is
			// reported as leaving.
			foreach (var character in new List<IBoardCharacter>(_exitCharacters))
			{
				if (!zoneCharacters.Contains(character as BoardCharacter))
				{
					_exitCharacters.Remove(character);
					OnCharacterExit?.Invoke(character);
				}
			}

			foreach (BoardCharacter character in zoneCharacters)
			{
				if (_exitCharacters.Contains(character))
				{
					// Characters who die while in the zone are reported as exiting, and dead
					// newcomers are never added.
					if (character.Health.IsDead)
					{
						_exitCharacters.Remove(character);
						OnCharacterExit?.Invoke(character);
					}
				}
				else
				{
					if (character.Health.IsDead)
					{
						continue;
					}

					_exitCharacters.Add(character);
					OnCharacterEnter?.Invoke(character);
				}
			}
		}
	}
}
