/*
 * Keeps per-mission progress for one board game: turn count, food from zombie kills and pickups,
 * and weapons found in searches, along with read access to the board's characters and mission. The
 * constructor pulls characters, mission manager and mission from BoardGameController.Instance, so
 * that controller must already hold them. The On... methods are the write path the game calls as
 * events happen, and the statistics reporting reads the totals back at game end.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Ingame.Missions;
using Selrolor.Zombicide.Ingame.Zombies;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardGameProgressManager
	{
		private readonly int _zombieDropAmount;
		private readonly List<BoardCharacter> _characters;
		private readonly MissionManager _missionManager;

		private int _turnCount = 0;
		private int _zombieDropIngame = 0;
		private int _foodCollectedIngame = 0;
		private List<string> _searchResultsIngame = new List<string>();
		private List<string> _searchesCheckedIngame = new List<string>();
		
		public BoardGameProgressManager()
		{
			_characters = BoardGameController.Instance.BoardCharacters;
			_missionManager = BoardGameController.Instance.MissionManager;
			Mission = BoardGameController.Instance.Mission;

			// Read once here; each later kill reuses this value.
			_zombieDropAmount = Mission.GetZombieDropAmount();
		}

		public int TurnCount
		{
			get => _turnCount;
			set => _turnCount = value;
		}

		public int ZombieDropIngame
		{
			get => _zombieDropIngame;
			set => _zombieDropIngame = value;
		}

		public int FoodCollectedIngame
		{
			get => _foodCollectedIngame;
			set => _foodCollectedIngame = value;
		}

		public List<string> SearchResultsIngame
		{
			get => _searchResultsIngame;
			set => _searchResultsIngame = value;
		}

		public List<string> SearchesCheckedIngame
		{
			get => _searchesCheckedIngame;
			set => _searchesCheckedIngame = value;
		}

		/// <summary>
		/// Built anew on every read by turning each stored weapon id into a temporary weapon from
		/// backend data; a weapon found twice appears twice.
		/// </summary>
		public List<IWeapon> WeaponsFoundInSearch
		{
			get
			{
				List<IWeapon> _weaponsFoundInSearch = new List<IWeapon>();
				foreach (string weaponId in _searchResultsIngame)
				{
					_weaponsFoundInSearch.Add(BackendManager.Instance.Data.Weapons.GetTemporaryWeapon(weaponId));
				}

				return _weaponsFoundInSearch;
			}
		}

		/// <summary>
		/// Returns a new list, so callers can add or remove entries without touching the board's
		/// own list, though the character objects themselves are shared.
		/// </summary>
		public List<IBoardCharacter> GetCharacters()
		{
			var characters = new List<IBoardCharacter>();
			foreach (var ch in _characters)
			{
				characters.Add(ch);
			}
			return characters;
		}
		
		public MissionStatus MissionStatus => _missionManager.MissionStatus;

		public Backend.Missions.IBackendMission Mission { get; private set; }

		/// <summary>
		/// Sums CratesCapacity of each character's current level, e.g. levels with 2, 3 and 1 give
		/// 6; no characters gives 0.
		/// </summary>
		public int GetAllCratesCappacity()
		{
			int chars = 0;
			for (int i = 0; i < _characters.Count; i++)
			{
				chars += _characters[i].Level.Stats.CratesCapacity;
			}
			return chars;
		}
		
		public int GetCollectedCratesCount()
		{
			return 0;
		}

		/// <summary>
		/// Adds the fixed per-mission drop to the running total whatever zombie was killed, and
		/// hands the same amount back through dropAmount.
		/// </summary>
		public void OnZombieKilled(BoardZombie zombie, out int dropAmount)
		{
			_zombieDropIngame += _zombieDropAmount;
			dropAmount = _zombieDropAmount;
		}
		
		/// <summary>
		/// Appends to two parallel lists, so the weapon at index i came from the search at index i.
		/// </summary>
		public void OnWeaponFound(string weaponId, string searchId)
		{
			_searchResultsIngame.Add(weaponId);
			_searchesCheckedIngame.Add(searchId);
		}

		public void OnFoodCollected(int foodAmount)
		{
			_foodCollectedIngame += foodAmount;
		}
	}
}
