/*
 * Updates each character's selection marker whenever the turn or the current character changes.
 * During the player turn markers show whether a character has actions left, which one is current,
 * and, only while none is current, which active ones can be chosen; outside the player turn every
 * marker is cleared. A newly selected character also gets a wave effect.
 */
using Selrolor.Zombicide.Ingame.Characters;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	public class CharsSelectionManager
	{
		private List<BoardCharacter> characters;

		public CharsSelectionManager(List<BoardCharacter> charactersOnMap)
		{
			characters = charactersOnMap;
			BoardGameController boardController = BoardGameController.Instance;

			boardController.OnGameStart += Refresh;
			boardController.OnPlayerTurnStart += Refresh;
			boardController.OnZombieTurnStart += Refresh;
			boardController.OnPlayerTurnEnd += Refresh;

			boardController.BoardPlayerTurn.OnCharacterActionStart += Refresh;
			boardController.BoardPlayerTurn.OnCharacterActionEnd += Refresh;
			// Only a new selection shows the wave; all other events refresh without it.
			boardController.BoardPlayerTurn.OnNewCharacterSelected += RefreshAndShowWave;
		}

		private void RefreshAndShowWave()
		{
			RefreshSelection(true);
		}

		private void Refresh()
		{
			RefreshSelection();
		}

		private void RefreshSelection(bool showWave = false)
		{
			GameTurn boardTurn = BoardGameController.Instance.GameTurn;
			var boardPlayerTurn = BoardGameController.Instance.BoardPlayerTurn;
			var currentCharacter = boardPlayerTurn.CurrentCharacter;

			// i holds the character count, taken once before the loop.
			for (int i = characters.Count, j = 0; j < i; j++)
			{
				if (boardTurn == GameTurn.PlayerTurn)
				{
					characters[j].SelectionMarker.SetWithActions(characters[j].IsActive);
					characters[j].SelectionMarker.SetSelected(characters[j] == currentCharacter, false);
					// SetActive is called only for the current character; nothing here calls the
					// reverse for the others.
					if (characters[j] == currentCharacter)
						characters[j].SelectionMarker.SetActive();
					// Selectable hints appear only while no character is current.
					characters[j].SelectionMarker.SetToSelect((currentCharacter == null) && characters[j].IsActive);

					if (showWave && characters[j] == currentCharacter)
						characters[j].SelectionMarker.ShowWaveEffect();
				}
				else
				{
					characters[j].SelectionMarker.SetWithActions(false);
					characters[j].SelectionMarker.SetSelected(false, false);
					characters[j].SelectionMarker.SetToSelect(false);
				}
			}
		}
	}
}
