/*
 * Opens the manholes on tiles of zones where characters stand and closes all others, recomputed at
 * game start, after each character action and at the end of the player turn. Each refresh closes
 * every tile's manholes and clears the active list before reopening, so the list reflects only the
 * latest state. GetAllActiveManholes exposes that list.
 */
using Selrolor.Zombicide.Ingame.Map;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Ingame
{
	public class ManholesManager
	{
		private List<BoardManholeToken> _activeManholes = new List<BoardManholeToken>();

		public ManholesManager(BoardGameController boardController)
		{
			boardController.OnGameStart += Refresh;
			boardController.BoardPlayerTurn.OnCharacterActionEnd += Refresh;
			boardController.OnPlayerTurnEnd += Refresh;
		}

		private void Refresh()
		{
			CloseAllManholes();
			List<BoardZone> boardZones = BoardGameController.Instance.BoardInfoHolder.AllMapZones;
			for (int i = boardZones.Count, j = 0; j < i; j++)
			{
				if (boardZones[j].GetZoneCharacters().Count > 0)
				{
					BoardTile[] tilesInZone = boardZones[j].GetZoneTiles();
					for (int k = tilesInZone.Length, l = 0; l < k; l++)
					{
						List<BoardManholeToken> manholes = tilesInZone[l].TileManholes;
						for (int m = manholes.Count, n = 0; n < m; n++)
						{
							manholes[n].SetOpening(true);
							// A token reached through more than one tile is listed once.
							if (!_activeManholes.Contains(manholes[n]))
								_activeManholes.Add(manholes[n]);
						}
					}
				}
			}
		}

		public BoardManholeToken[] GetAllActiveManholes()
		{
			// Returns a copy, so callers can't change the tracked list.
			return _activeManholes.ToArray();
		}

		private void CloseAllManholes()
		{

			_activeManholes.Clear();

			// Closing goes through every map tile, not only those opened before.
			BoardTile[] tiles = BoardGameController.Instance.BoardInfoHolder.AllMapTiles.ToArray();
			for (int i = tiles.Length, j = 0; j < i; j++)
			{
				tiles[j].SetTileManholes(false);
			}
		}
	}
}
