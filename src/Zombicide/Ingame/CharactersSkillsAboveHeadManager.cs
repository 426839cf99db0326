/*
 * Chooses which characters show their skills above their heads, recomputed on every turn change,
 * game over, and each action start, end or character selection. While the current character
 * performs a Combat action in the player turn, every other character shows its combat-action
 * skills; during the zombies turn all characters show zombie-phase skills; in any other state all
 * are hidden. It reads the turn and current character from BoardGameController.Instance on each
 * call rather than keeping its own state.
 */
using Selrolor.Zombicide.Ingame.Characters;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	public class CharactersSkillsAboveHeadManager
	{
		private List<BoardCharacter> _characters;

		public CharactersSkillsAboveHeadManager(List<BoardCharacter> charactersOnMap)
		{
			_characters = charactersOnMap;
			
			BoardGameController boardController = BoardGameController.Instance;

			boardController.OnPlayerTurnStart += Refresh;
			boardController.OnZombieTurnStart += Refresh;
			boardController.OnPlayerTurnEnd += Refresh;
			boardController.OnGameOver += Refresh;
			
			boardController.BoardPlayerTurn.OnCharacterActionStart += Refresh;
			boardController.BoardPlayerTurn.OnCharacterActionEnd += Refresh;
			boardController.BoardPlayerTurn.OnNewCharacterSelected += Refresh;
		}

		public void Refresh()
		{
			var game = BoardGameController.Instance;
			var boardTurn = game.GameTurn;
			var boardPlayerTurn = game.BoardPlayerTurn;
			var currentCharacter = boardPlayerTurn.CurrentCharacter;
			var performingAction = boardPlayerTurn.CurrentAction;

			// All four must hold: it is the player turn, a character is current, it is acting, and
			// its action is Combat.
			if ((boardTurn == GameTurn.PlayerTurn) && (currentCharacter != null) && currentCharacter.IsPerformingAction() && (performingAction == ActionType.Combat))
			{
				for (int i = 0; i < _characters.Count; i++)
				{
					// The acting character is skipped, so its own display is left unchanged.
					if (_characters[i] == currentCharacter)
						continue;

					_characters[i].AboveHeadSkills.ShowSkilsAboveHead(BoardCharacterSkillsAboveHead.ShowType.CombatAction);
				}
			}
			else
			{
				if (boardTurn == GameTurn.ZombiesTurn)
				{
					for (int i = 0; i < _characters.Count; i++)
					{
						_characters[i].AboveHeadSkills.ShowSkilsAboveHead(BoardCharacterSkillsAboveHead.ShowType.ZombiePhase);
					}
				}
				else
				{
					for (int i = 0; i < _characters.Count; i++)
					{
						_characters[i].AboveHeadSkills.HideSkillsAboveHead();
					}
				}
			}
		}
	}
}
