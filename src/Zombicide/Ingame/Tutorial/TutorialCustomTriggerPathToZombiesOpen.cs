/*
 * Tutorial trigger that, at turn start and after each character action, scans the map's zombies
 * for any whose type is in the type list and whose species is in the species list. It fires when
 * such a zombie stands in an accessible zone. Once it fires, it unhooks both events so no further
 * scans run.
 */
using Selrolor.Zombicide.UI.Tutorial;
using Selrolor.Zombicide.Ingame.Zombies;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialCustomTriggerPathToZombiesOpen : UITutorialCustomTrigger
	{
		[SerializeField] private ZombieType[] _zombieTypes;
		[SerializeField] private ZombieSpecies[] _zombieSpecies;

		private BoardGameController _boardController;

		public TutorialCustomTriggerPathToZombiesOpen() {}

		private void Start()
		{
			_boardController = BoardGameController.Instance;
			if (null == _boardController)
			{
				return;
			}
			_boardController.BoardPlayerTurn.OnCharacterActionEnd += CheckIfPathToZombiesExist;
			_boardController.OnPlayerTurnStart += CheckIfPathToZombiesExist;
		}

		private void OnDestroy()
		{
			StopChecking();
		}

		private void StopChecking()
		{
			_boardController.BoardPlayerTurn.OnCharacterActionEnd -= CheckIfPathToZombiesExist;
			_boardController.OnPlayerTurnStart -= CheckIfPathToZombiesExist;
		}

		private void CheckIfPathToZombiesExist()
		{
			List<Map.BoardZone> checkedZones = new List<Map.BoardZone>();

			foreach (BoardZombie zombie in _boardController.BoardInfoHolder.AllMapZombies)
			{
				// A zombie must match both lists, so an empty list in either filter excludes every
				// zombie.
				if (!_zombieTypes.Contains(zombie.ZombieType) || !_zombieSpecies.Contains(zombie.ZombieSpecies))
				{
					continue;
				}

				Map.BoardZone zombieZone = zombie.GetZone();
				if (!checkedZones.Contains(zombieZone) && zombieZone.IsAccesable)
				{
					IsTriggered = true;
					StopChecking();
				}
			}
		}
	}
}
