/*
 * Keeps board zombies turned toward their target: on game start, each loop end and each new noise,
 * every zombie in an occupied zone faces a zone where it sees a character, or else the noisiest
 * zone. Only a new noise shows the noise indicator. Loop end also calls RefreshOnTurnEnd on every
 * zombie in AllMapZombies.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Zombies;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardGameZombiesStatusManager
	{
		private readonly BoardGameController boardController;
		
		public BoardGameZombiesStatusManager(BoardGameController boardController)
		{
			this.boardController = boardController;

			// These handlers are lambdas, so they cannot be unsubscribed later.
			boardController.OnGameStart += () => RefreshZombieState(false);
			boardController.BoardNoiseManager.OnNewNoise += () => RefreshZombieState(true);
			boardController.OnGameLoopEnd += () => RefreshZombieState(false);
			// Subscribed after the facing refresh, so at loop end zombies turn first and then get
			// their turn-end refresh.
			boardController.OnGameLoopEnd += RefreshZombiesOnTurnEnd;
		}
		
		private void RefreshZombieState(bool noiseMade)
		{
			List<BoardZone> _zones = boardController.BoardInfoHolder.AllMapZones;
			BoardZone noisestZone = boardController.BoardNoiseManager.NoisestZone;
			
			foreach (BoardZone _zone in _zones)
			{
				List<BoardZombie> _zoneZombies = _zone.GetZoneZombies();
				if (_zoneZombies.Count < 1)
					continue;
				
				BoardZone _characterZone = FieldOfViewHelpers.GetZoneWithVisibleCharacter(_zone);

				for (int j = 0; j < _zoneZombies.Count; j++)
				{
					// A visible character wins over noise; with neither, the zombie keeps its
					// current facing.
					if (_characterZone != null)
						_zoneZombies[j].LookAt(_characterZone.Positon);
					else if (noisestZone != null)
					{
						_zoneZombies[j].LookAt(noisestZone.Positon);
						if (noiseMade)
							_zoneZombies[j].ZombieInfoDisplay.ShowNoiseIndicator();
					}
				}
			}
		}

		private void RefreshZombiesOnTurnEnd()
		{
			List<BoardZombie> allZombies = boardController.BoardInfoHolder.AllMapZombies;
			int zombiesCount = allZombies.Count;
			for (int i = 0; i < zombiesCount; i++)
			{
				allZombies[i].RefreshOnTurnEnd();
			}
		}
	}
}
