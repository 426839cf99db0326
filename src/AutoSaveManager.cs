/*
 * Saves the board game's state as UTF-8 JSON through the backend's auto-save service, and reads
 * that save back so a game can resume. The constructor adopts an existing save when its session
 * fits the requested mission; otherwise it starts a new session with a fresh id. Save collects the
 * state from BoardGameController and keeps the bytes in _pendingData, and Write sends them.
 * RetrySave resends those same bytes if they are still pending, and SkipSave drops them. The
 * events report each outcome before the returned promise settles. Vector2Converter stores every
 * position as a plain {x, y} object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RSG;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.AutoSaves;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Ingame.Tutorial;
using Selrolor.Zombicide.Tools;
using UnityEngine;

public class AutoSaveManager
{
	#region Data

	/// <summary>
	/// The shape of the JSON save: Newtonsoft writes and reads these fields under their member
	/// names, so renaming a field makes older saves lose that section.
	/// </summary>
	public class AutoSaveData
	{
		public AutoSaveSessionData session;
		public AutoSaveSceneData scene;
		public List<AutoSaveCharData> characters = new List<AutoSaveCharData>();
		public AutoSaveZombieData zombies;
		public AutoSaveTutorialData tutorial;
	}

	/// <summary>
	/// Writes only the two components, so a Vector2 is stored as {"x": 1.5, "y": -2} and Vector2's
	/// derived public properties are not serialized.
	/// </summary>
	private class Vector2Converter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(Vector2);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			var vector = (Vector2)value;
			writer.WriteStartObject();
			writer.WritePropertyName("x");
			writer.WriteValue(vector.x);
			writer.WritePropertyName("y");
			writer.WriteValue(vector.y);
			writer.WriteEndObject();
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			var json = JObject.Load(reader);
			return new Vector2(json.Value<float>("x"), json.Value<float>("y"));
		}
	}

	/// <summary>
	/// Null sections, such as a missing tutorial, are written as explicit nulls rather than left
	/// out.
	/// </summary>
	private static readonly JsonSerializerSettings JSON_SETTINGS = new JsonSerializerSettings
	{
		Converters = new List<JsonConverter> { new Vector2Converter() },
		NullValueHandling = NullValueHandling.Include,
	};

	#endregion

	#region Variables

	public string sessionId;
	public string missionId;
	public int sessionDuration;
	/// <summary>
	/// Stays normal unless a resumed save or the backend's scavenge data gives a defined
	/// difficulty.
	/// </summary>
	public ConstantsDifficulties.Difficulty scavengeDifficulty = ConstantsDifficulties.Difficulty.normal;

	/// <summary>
	/// Null for a new game; the GetSaved… methods then return null.
	/// </summary>
	private readonly AutoSaveData _savedData;
	/// <summary>
	/// The bytes of the latest collected snapshot that no write has confirmed yet; Write clears it
	/// on success and keeps it on failure.
	/// </summary>
	private byte[] _pendingData;

	#endregion

	#region Events

	public event Action OnSaveResolved;
	public event Action OnSaveSkip;
	public event Action<Exception> OnSaveRejected;

	#endregion

	public AutoSaveManager(string missionId)
	{
		var saved = ReadBackendSave();
		// An empty missionId resumes whatever mission was saved; otherwise the missions must
		// match, so a save for "m2" is ignored when "m1" is requested and a new session starts.
		if (saved != null && saved.session != null && (string.IsNullOrEmpty(missionId) || saved.session.missionId == missionId))
		{
			_savedData = saved;
			this.missionId = saved.session.missionId;
			this.sessionId = saved.session.sessionId;
			this.sessionDuration = saved.session.sessionDuration;
			this.scavengeDifficulty = saved.session.scavengeDifficulty;
		}
		else
		{
			this.missionId = missionId;
			this.sessionId = Guid.NewGuid().ToString("N");
			var backend = Singleton<BackendManager>.Instance;
			var scavenge = backend != null && backend.Data != null ? backend.Data.Scavenge : null;
			// An undefined backend difficulty is treated as unset, which keeps the normal default.
			if (scavenge != null && scavenge.Difficulty != ConstantsDifficulties.Difficulty.undefined)
			{
				this.scavengeDifficulty = scavenge.Difficulty;
			}
		}

		BoardTutorialAutoSave = new BoardTutorialAutoSave(_savedData != null ? _savedData.tutorial : null);
	}

	#region Properties

	public BoardTutorialAutoSave BoardTutorialAutoSave { get; private set; }

	public bool IsSaving { get; private set; }

	public int SavesCount { get; private set; }

	/// <summary>
	/// Null when there is no BackendManager or it has no Data; every caller checks for null.
	/// </summary>
	private static IBackendAutoSave BackendAutoSave
	{
		get
		{
			var backend = Singleton<BackendManager>.Instance;
			return backend != null && backend.Data != null ? backend.Data.AutoSave : null;
		}
	}

	#endregion

	#region Saved state of a resumed game

	public AutoSaveSessionData GetSavedSessionData()
	{
		return _savedData != null ? _savedData.session : null;
	}

	public AutoSaveSceneData GetSavedSceneData()
	{
		return _savedData != null ? _savedData.scene : null;
	}

	public List<AutoSaveCharData> GetSavedCharactersData()
	{
		return _savedData != null ? _savedData.characters : null;
	}

	public AutoSaveZombieData GetSavedZombiesData()
	{
		return _savedData != null ? _savedData.zombies : null;
	}

	public static AutoSaveData ReadBackendSave()
	{
		var autoSave = BackendAutoSave;
		// Data is read only when the service reports that a save exists; anything else means there
		// is no save.
		var bytes = autoSave != null && autoSave.IsExist ? autoSave.ReadData() : null;
		if (bytes == null)
		{
			return null;
		}
		try
		{
			// Unreadable JSON is logged and returns null, so the constructor starts a new session
			// instead of throwing.
			return JsonConvert.DeserializeObject<AutoSaveData>(Encoding.UTF8.GetString(bytes), JSON_SETTINGS);
		}
		catch (Exception e)
		{
			Debug.LogWarning(string.Format("[AutoSave] The auto-save cannot be read: {0}", e.Message));
			return null;
		}
	}

	#endregion

	#region Saving

	/// <summary>
	/// Without a board, the promise is rejected but OnSaveRejected is not raised. Each successful
	/// collection replaces any earlier pending snapshot.
	/// </summary>
	public IPromise Save()
	{
		var game = BoardGameController.Instance;
		if (game == null)
		{
			return Promise.Rejected(new InvalidOperationException("Board controller is not defined"));
		}
		_pendingData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Collect(game), JSON_SETTINGS));
		return Write();
	}

	public IPromise RetrySave()
	{
		// After a failed write, this resends the snapshot taken at that time, not the current
		// board. Once nothing is pending, it collects a new snapshot.
		return _pendingData != null ? Write() : Save();
	}

	public void SkipSave()
	{
		// Dropping the bytes makes the next RetrySave collect a fresh snapshot.
		_pendingData = null;
		if (OnSaveSkip != null) OnSaveSkip();
	}

	public IPromise RemoveSave()
	{
		var autoSave = BackendAutoSave;
		// With no service there is nothing to remove, so the call counts as done.
		return autoSave != null ? autoSave.RemoveData() : Promise.Resolved();
	}

	private IPromise Write()
	{
		var autoSave = BackendAutoSave;
		// A missing service raises OnSaveRejected, leaves IsSaving unchanged and keeps the pending
		// bytes for a retry.
		if (autoSave == null)
		{
			var error = new InvalidOperationException("Auto-save service is not defined");
			if (OnSaveRejected != null) OnSaveRejected(error);
			return Promise.Rejected(error);
		}

		IsSaving = true;
		// The bytes are captured so that success can tell whether a newer Save replaced them while
		// this write was in flight.
		var data = _pendingData;
		// A separate promise is returned so that the events and the counters run before the
		// caller's Then handlers.
		var promise = new Promise();
		autoSave.SaveData(data).Then(() =>
		{
			IsSaving = false;
			SavesCount++;
			// With save A in flight and save B collected in the meantime, A's success leaves B's
			// bytes pending, so B is not lost.
			if (_pendingData == data) _pendingData = null;
			if (OnSaveResolved != null) OnSaveResolved();
			promise.Resolve();
		}, e =>
		{
			// The pending bytes are kept, so RetrySave writes them again.
			IsSaving = false;
			Debug.LogWarning(string.Format("[AutoSave] Saving failed with Error = {0}", e));
			if (OnSaveRejected != null) OnSaveRejected(e);
			promise.Reject(e);
		});
		return promise;
	}

	#endregion

	#region Collecting the board's state

	private AutoSaveData Collect(BoardGameController game)
	{
		var info = game.BoardInfoHolder;
		var progress = game.ProgressManager;
		var missions = game.MissionManager;
		// With no mission manager the mission counts as ongoing, so it is saved as neither
		// finished nor won.
		var missionStatus = missions != null ? missions.MissionStatus : Selrolor.Zombicide.Ingame.Missions.MissionStatus.OnGoing;
		var finished = missionStatus != Selrolor.Zombicide.Ingame.Missions.MissionStatus.OnGoing;

		var data = new AutoSaveData();
		data.session = new AutoSaveSessionData
		{
			sessionId = sessionId,
			sessionDuration = sessionDuration,
			missionId = missionId,
			missionFinished = finished,
			missionWin = missionStatus == Selrolor.Zombicide.Ingame.Missions.MissionStatus.Succseed,
			turnCount = progress != null ? progress.TurnCount : 0,
			zombieDrop = progress != null ? progress.ZombieDropIngame : 0,
			foodCollected = progress != null ? progress.FoodCollectedIngame : 0,
			firstSpawnDone = game.BoardSpawnTurn != null && game.BoardSpawnTurn.FirstSpawnDone,
			scavengeDifficulty = scavengeDifficulty,
			searchResults = progress != null ? new List<string>(progress.SearchResultsIngame) : new List<string>(),
			searchesChecked = progress != null ? new List<string>(progress.SearchesCheckedIngame) : new List<string>(),
		};

		var goal = missions != null ? missions.CurrentGoal : null;
		// Null entries are filtered out first; each count and its position and state arrays come
		// from the same list, so they line up index by index.
		var doors = info.AllMapDoors.Where(x => x != null).ToList();
		var spawners = info.AllMapSpawners.Where(x => x != null).ToList();
		var barricades = info.AllMapBarricades.Where(x => x != null).ToList();
		var objectives = info.AllMapObjectives.Where(x => x != null).ToList();
		data.scene = new AutoSaveSceneData
		{
			doorCount = doors.Count,
			doorPos = doors.Select(x => (Vector2)x.transform.position).ToArray(),
			doorState = doors.Select(x => x.IsClosed()).ToArray(),
			spawnersCount = spawners.Count,
			spawnPos = spawners.Select(x => (Vector2)x.transform.position).ToArray(),
			spawnState = spawners.Select(x => x.IsActive()).ToArray(),
			barricadesCount = barricades.Count,
			barricPos = barricades.Select(x => (Vector2)x.transform.position).ToArray(),
			barricadeLife = barricades.Select(x => x.GetLifePoints()).ToArray(),
			barricadeState = barricades.Select(x => x.IsAlife()).ToArray(),
			objectiveCount = objectives.Count,
			objectivePos = objectives.Select(x => (Vector2)x.transform.position).ToArray(),
			objectiveState = objectives.Select(x => x.IsCollected()).ToArray(),
			experiencePoints = game.BoardDangerLevel != null ? game.BoardDangerLevel.ExperiencePoints : 0,
			currentGoalIndex = missions != null ? missions.CurrentGoalIndex : 0,
			currentGoalLeftSteps = missions != null ? missions.CurrentGoalLeftSteps : 0,
			currentGoalStepsCount = goal != null ? goal.GoalToReachCount : 0,
		};

		foreach (var character in game.BoardCharacters)
		{
			// Usage counts are keyed by skill type, so a second skill of the same type overwrites
			// the first.
			var skills = new Dictionary<ConstantsSkills.Skill, int>();
			if (character.Skills != null)
			{
				foreach (BoardSkill skill in character.Skills.GetAllSkills())
				{
					skills[skill.SkillType] = skill.UsagesCount;
				}
			}
			data.characters.Add(new AutoSaveCharData
			{
				backendId = character.Id,
				position = character.transform.position,
				healthPoints = character.Health != null ? character.Health.BoardHealth : 0,
				skillsUsages = skills,
			});
		}

		// As with the scene, all zombie arrays come from one filtered list and share its order and
		// length.
		var zombies = info.AllMapZombies.Where(x => x != null).ToList();
		data.zombies = new AutoSaveZombieData
		{
			generalCount = zombies.Count,
			zombieTypes = zombies.Select(x => x.ZombieType).ToArray(),
			zombieSpecies = zombies.Select(x => x.ZombieSpecies).ToArray(),
			zombieUnitCounts = zombies.Select(x => x.HealthPoints).ToArray(),
			zombiePostions = zombies.Select(x => (Vector2)x.transform.position).ToArray(),
		};

		data.tutorial = new AutoSaveTutorialData { StepsStates = BoardTutorialAutoSave.StepsStates };
		return data;
	}

	#endregion
}
