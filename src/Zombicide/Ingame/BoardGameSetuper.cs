/*
 * Builds the board for a mission once the game controller exists, then hands it to that controller
 * and starts play. The SetUp coroutine resolves the mission through the auto-save and backend
 * data, instantiates the level from Resources, prepares zones, doors and tokens, creates one
 * BoardCharacter per team member, and either spawns a fresh game or restores a saved one.
 * BoardInfoHolder, filled during set-up, is the registry that later steps read. A missing mission
 * or level stops set-up after logging an error, leaving IsSetUp false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.LevelEditor;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Ingame
{
	public class BoardGameSetuper : MonoBehaviour
	{
		public const string LEVELS_RESOURCES_PATH = "Levels/";

		// A saved position within this distance names a token
		private const float SAVED_POSITION_TOLERANCE = 0.1f;

		[SerializeField] private BoardCharacter _characterPrefab;
		[SerializeField] private Transform _levelHolder;

		/// <summary>
		/// Injected only when a binding exists; SetUp then replaces it with the id the
		/// AutoSaveManager reports.
		/// </summary>
		[Inject(Optional = true)] private string _missionId;

		public event Action OnBoardSetUp;

		#region Properties

		public bool IsSetUp { get; private set; }

		public string MissionId { get { return _missionId; } }

		public IBackendMission Mission { get; private set; }

		public BoardGameSettings Settings { get; private set; }

		public AutoSaveManager AutoSaveManager { get; private set; }

		public GameObject Level { get; private set; }

		public BoardGameBoardInfoHolder BoardInfoHolder { get; private set; }

		/// <summary>
		/// Resumed means the auto-save holds session data; the save is queried on every read.
		/// </summary>
		public bool IsResumed { get { return AutoSaveManager != null && AutoSaveManager.GetSavedSessionData() != null; } }

		/// <summary>
		/// Null when no BackendManager instance exists, which makes mission and team lookups come
		/// back empty.
		/// </summary>
		private static BackendData BackendData
		{
			get { return Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data : null; }
		}

		#endregion

		private void Start()
		{
			StartCoroutine(SetUp());
		}

		private IEnumerator SetUp()
		{
			// Waits one frame before polling, then every frame until the controller appears.
			yield return null;
			// the game logic ("BoardGame") is loaded beside the board by the scene's loader
			while (BoardGameController.Instance == null)
			{
				yield return null;
			}

			// The injected id only seeds the AutoSaveManager; its missionId is the one used from
			// here on.
			AutoSaveManager = new AutoSaveManager(_missionId);
			_missionId = AutoSaveManager.missionId;
			Mission = FindMission(_missionId);
			// Ending here leaves IsSetUp false, raises no OnBoardSetUp and never calls StartGame.
			if (Mission == null)
			{
				Debug.LogError(string.Format("[Board] Mission '{0}' not found: the board is not set up", _missionId));
				yield break;
			}

			Settings = new BoardGameSettings(Mission, AutoSaveManager);
			Level = InstantiateLevel(Settings.Level);
			if (Level == null)
			{
				yield break;
			}

			// SetUpBoard creates BoardInfoHolder, which CreateCharacters writes into, so it must
			// come first.
			SetUpBoard();
			var characters = CreateCharacters();
			if (IsResumed) PlaceSavedCharacters(characters);
			else SpawnCharacters(characters);
			SetUpDoors();

			var game = BoardGameController.Instance;
			game.Init(BoardInfoHolder, AutoSaveManager, Mission, Settings);
			foreach (var character in characters)
			{
				character.Init();
			}
			UIManager.Instance.Init();

			// For a resumed game the starting-zombie tokens are destroyed in RestoreSavedBoard
			// instead of being initialised.
			InitTokens();
			if (IsResumed) RestoreSavedBoard(characters);
			else SpawnStartingZombies();

			if (OnBoardUIManager.Instance != null)
			{
				OnBoardUIManager.Instance.Init(BoardInfoHolder.AllMapZones);
			}

			IsSetUp = true;
			Debug.Log(string.Format("[Board] Mission {0} ({1}) {2}: {3} zones, {4} doors, {5} survivors ({6}), {7} zombies",
				_missionId, Settings.Level, IsResumed ? "resumed" : "started", BoardInfoHolder.AllMapZones.Count, BoardInfoHolder.AllMapDoors.Count,
				characters.Count, string.Join(", ", characters.Select(x => x.Id).ToArray()), BoardInfoHolder.AllMapZombies.Count));
			// Subscribers are notified before StartGame, while the board is set up but play has
			// not begun.
			if (OnBoardSetUp != null) OnBoardSetUp();

			game.StartGame();
		}

		#region Mission and level

		/// <summary>
		/// Returns the first mission whose Id matches; null when backend data, its missions or the
		/// id are missing.
		/// </summary>
		private static IBackendMission FindMission(string missionId)
		{
			var data = BackendData;
			if (data == null || data.Missions == null || string.IsNullOrEmpty(missionId))
			{
				return null;
			}
			return data.Missions.Values.FirstOrDefault(x => x != null && ((IId)x).Id == missionId);
		}

		private GameObject InstantiateLevel(string levelName)
		{
			// A level named X is loaded from "Levels/X" under a Resources folder; a missing prefab
			// ends set-up.
			var prefab = UnityEngine.Resources.Load<GameObject>(LEVELS_RESOURCES_PATH + levelName);
			if (prefab == null)
			{
				Debug.LogError(string.Format("[Board] Level '{0}' not found", levelName));
				return null;
			}
			var level = Instantiate(prefab, _levelHolder);
			level.name = levelName;
			// A level without a LevelSetter is only logged and is still used.
			if (level.GetComponent<LevelSetter>() == null)
			{
				Debug.LogError(string.Format("[Board] Level '{0}' has no LevelSetter", levelName));
			}
			return level;
		}

		private void SetUpBoard()
		{
			// Each zone is set up with the character count before BoardInfoHolder is created and
			// merges the zones.
			foreach (var zone in FindObjectsOfType<BoardZone>().ToList())
			{
				if (zone != null)
				{
					zone.SetUpZone(Settings.CharactersCount);
				}
			}
			BoardInfoHolder = new BoardGameBoardInfoHolder();
			BoardInfoHolder.SetZonesAfterMerging();

			// Connectors and rubbles are set up only after the zones are merged into the holder.
			foreach (var connector in FindObjectsOfType<BoardConnectionToken>())
			{
				connector.SetUpConnector();
			}
			foreach (var rubble in BoardInfoHolder.AllMapRubbles)
			{
				rubble.Init();
			}
		}

		// Once the survivors stand on the board: the buildings found and the doors open at start depend on them
		private void SetUpDoors()
		{
			// The first pass defines buildings for doors touching a building zone, so each of
			// those doors has it before the second pass calls Init.
			foreach (var door in BoardInfoHolder.AllMapDoors)
			{
				if (door.zone1 != null && door.zone2 != null && (door.zone1.IsBuilding() || door.zone2.IsBuilding()))
				{
					door.DefineBuilding();
				}
			}
			foreach (var door in BoardInfoHolder.AllMapDoors)
			{
				// Doors missing either zone are skipped in both passes.
				if (door.zone1 != null && door.zone2 != null)
				{
					door.Init();
				}
			}
		}

		private void InitTokens()
		{
			foreach (var token in BoardInfoHolder.AllMapSpawners) token.Init();
			foreach (var token in BoardInfoHolder.AllMapNoises) token.Init();
			foreach (var token in BoardInfoHolder.AllMapManholes) token.Init();
			foreach (var token in BoardInfoHolder.AllMapObjectives) token.Init();
			foreach (var token in BoardInfoHolder.AllMapSearches) token.Init();
			foreach (var token in BoardInfoHolder.AllMapSurvivors) token.Init();
			foreach (var token in BoardInfoHolder.AllTutorialZoneTokens) token.Init();
		}

		private void SpawnStartingZombies()
		{
			// Only reached for new games; resumed games destroy these tokens instead.
			foreach (var token in BoardInfoHolder.AllMapZombieAtStarts)
			{
				token.Init();
			}
		}

		#endregion

		#region Survivors

		private List<BoardCharacter> CreateCharacters()
		{
			var characters = new List<BoardCharacter>();
			var members = TeamMembers();
			for (int i = 0; i < members.Count; i++)
			{
				// Index i follows team order and is passed to AssignData; each survivor is also
				// registered in BoardInfoHolder.
				var character = Instantiate(_characterPrefab);
				character.name = "Survivor_" + members[i].Id;
				character.AssignData(members[i], i);
				characters.Add(character);
				BoardInfoHolder.AllMapCharacters.Add(character);
			}
			return characters;
		}

		private List<ICharacter> TeamMembers()
		{
			var data = BackendData;
			var saved = AutoSaveManager.GetSavedCharactersData();
			if (saved != null && saved.Count > 0 && data != null && data.Characters != null)
			{
				// The saved roster is used only when every saved backendId resolves; if, say, only
				// 2 of 3 are found, the current team is used instead.
				var savedMembers = saved.Select(x => data.Characters.Values.FirstOrDefault(c => c.Id == x.backendId)).Where(x => x != null).ToList();
				if (savedMembers.Count == saved.Count)
				{
					return savedMembers;
				}
			}
			var team = data != null && data.Team != null ? data.Team.Members : null;
			if (team == null)
			{
				return new List<ICharacter>();
			}
			// CharactersCount 0 takes the whole team; 4 with a team of 6 takes the first 4, and 4
			// with a team of 2 takes both.
			int count = Settings.CharactersCount > 0 ? Mathf.Min(Settings.CharactersCount, team.Count) : team.Count;
			return team.Where(x => x != null).Take(count).ToList();
		}

		private void SpawnCharacters(List<BoardCharacter> characters)
		{
			// Only the first spawner found is used; without one, survivors stay where they were
			// instantiated.
			var spawner = FindObjectsOfType<BoardCharacterSpawnerToken>().FirstOrDefault();
			if (spawner == null)
			{
				Debug.LogError("[Board] The level has no survivors' spawn");
				return;
			}
			spawner.Spawn(characters);
		}

		private void PlaceSavedCharacters(List<BoardCharacter> characters)
		{
			var saved = AutoSaveManager.GetSavedCharactersData();
			foreach (var character in characters)
			{
				// Survivors with no saved entry, or whose saved position lies in no zone, are left
				// unplaced.
				var data = saved.FirstOrDefault(x => x.backendId == character.Id);
				var zone = data != null ? GeneralHelpers.GetZoneInPosition(data.position) : null;
				if (zone == null)
				{
					continue;
				}
				bool placed;
				// The saved position only picks the zone; the survivor gets a random spot inside
				// it.
				character.transform.position = GeneralHelpers.FindRandomPlaceInZone(zone, character, out placed);
				zone.AddCharacter(character);
			}
			// Spawner tokens are deactivated in a resumed game because survivors are already
			// placed.
			foreach (var spawner in FindObjectsOfType<BoardCharacterSpawnerToken>())
			{
				spawner.gameObject.SetActive(false);
			}
		}

		#endregion

		#region Resuming

		private void RestoreSavedBoard(List<BoardCharacter> characters)
		{
			var game = BoardGameController.Instance;
			var session = AutoSaveManager.GetSavedSessionData();
			var scene = AutoSaveManager.GetSavedSceneData();

			// Starting-zombie tokens are removed so that only the saved zombies appear on the
			// board.
			foreach (var token in BoardInfoHolder.AllMapZombieAtStarts)
			{
				Destroy(token.gameObject);
			}
			var zombies = AutoSaveManager.GetSavedZombiesData();
			if (zombies != null)
			{
				// Saved zombies are parallel arrays read up to generalCount; an entry whose
				// position falls in no zone is dropped.
				for (int i = 0; i < zombies.generalCount; i++)
				{
					var zone = GeneralHelpers.GetZoneInPosition(zombies.zombiePostions[i]);
					if (zone != null)
					{
						game.BoardGameSpawnerManager.AddZombieInZone(zone, zombies.zombieTypes[i], zombies.zombieSpecies[i], zombies.zombieUnitCounts[i], false);
					}
				}
			}

			if (scene != null)
			{
				for (int i = 0; i < scene.doorCount; i++)
				{
					// Each saved token is matched by position through Nearest; unmatched entries
					// are skipped.
					var door = Nearest(BoardInfoHolder.AllMapDoors, scene.doorPos[i]);
					// A saved state of false opens a door that is still closed; true leaves it as
					// Init set it.
					if (door != null && !scene.doorState[i] && door.IsClosed()) door.SetAsOpen(true);
				}
				for (int i = 0; i < scene.spawnersCount; i++)
				{
					var spawner = Nearest(BoardInfoHolder.AllMapSpawners, scene.spawnPos[i]);
					if (spawner != null) spawner.SetActive(scene.spawnState[i]);
				}
				for (int i = 0; i < scene.barricadesCount; i++)
				{
					var barricade = Nearest(BoardInfoHolder.AllMapBarricades, scene.barricPos[i]);
					if (barricade != null) barricade.SetAfterLoad(scene.barricadeState[i], scene.barricadeLife[i]);
				}
				for (int i = 0; i < scene.objectiveCount; i++)
				{
					var objective = Nearest(BoardInfoHolder.AllMapObjectives, scene.objectivePos[i]);
					if (objective != null && scene.objectiveState[i]) objective.SetCollected();
				}
			}

			if (session != null)
			{
				var progress = game.ProgressManager;
				// Saved progress overwrites the controller's counters; lists are copied, and null
				// lists become empty.
				progress.TurnCount = session.turnCount;
				progress.ZombieDropIngame = session.zombieDrop;
				progress.FoodCollectedIngame = session.foodCollected;
				progress.SearchResultsIngame = new List<string>(session.searchResults ?? new List<string>());
				progress.SearchesCheckedIngame = new List<string>(session.searchesChecked ?? new List<string>());
			}

			var saved = AutoSaveManager.GetSavedCharactersData();
			foreach (var character in characters)
			{
				var data = saved.FirstOrDefault(x => x.backendId == character.Id);
				if (data != null)
				{
					// A missing skill-usage map is replaced with an empty one before
					// InitAfterLoad.
					if (data.skillsUsages == null) data.skillsUsages = new Dictionary<Constants.ConstantsSkills.Skill, int>();
					character.InitAfterLoad(data);
				}
			}
		}

		private static T Nearest<T>(List<T> tokens, Vector2 position) where T : Component
		{
			// Returns the first token in list order within SAVED_POSITION_TOLERANCE, not the
			// closest, and ignores z; a token at (2.05, 3) matches saved (2, 3) at distance 0.05.
			return tokens.Where(x => x != null && Vector2.Distance(x.transform.position, position) < SAVED_POSITION_TOLERANCE).FirstOrDefault();
		}

		#endregion
	}
}
