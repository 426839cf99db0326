/*
 * Plain data holders for an in-game autosave: character state, zombies, scene objects, session
 * progress and tutorial step states. Scene and zombie data use parallel arrays, with a count field
 * and one entry per index in each related array.
 */
using UnityEngine;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Tutorials;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;

public class AutoSaveCharData
{
	public string backendId;
	public Vector2 position;
	public int healthPoints;
	/// <summary>
	/// Number of uses per skill, tracked for each saved character.
	/// </summary>
	public Dictionary<ConstantsSkills.Skill, int> skillsUsages;
}

public class AutoSaveZombieData
{
	public int generalCount;
	/// <summary>
	/// zombieTypes, zombieSpecies, zombieUnitCounts and zombiePostions describe the same group at
	/// each index, for generalCount groups.
	/// </summary>
	public Selrolor.Zombicide.ZombieType[] zombieTypes;
	public Selrolor.Zombicide.ZombieSpecies[] zombieSpecies;
	public int[] zombieUnitCounts;
	public Vector2[] zombiePostions;
}

public class AutoSaveSceneData
{
	public int doorCount;
	/// <summary>
	/// Position and open state share an index per door; spawners, barricades and objectives below
	/// follow the same layout.
	/// </summary>
	public Vector2[] doorPos;
	public bool[] doorState;

	public int spawnersCount;
	public Vector2[] spawnPos;
	public bool[] spawnState;

	public int barricadesCount;
	public Vector2[] barricPos;
	public int[] barricadeLife;
	public bool[] barricadeState;

	public int objectiveCount;
	public Vector2[] objectivePos;
	public bool[] objectiveState;

	public int experiencePoints;
	public int currentGoalIndex;
	public int currentGoalLeftSteps;
	public int currentGoalStepsCount;
}

namespace Selrolor.Zombicide.Ingame
{
	public class AutoSaveSessionData
	{
		public string sessionId;
		public int sessionDuration;
		public string missionId;
		public bool missionFinished;
		public bool missionWin;
		public bool resultScreenRecived;
		public int turnCount;
		public int zombieDrop;
		public int foodCollected;

		public bool firstSpawnDone;

		public ConstantsDifficulties.Difficulty scavengeDifficulty;
		/// <summary>
		/// Both lists start out empty, so they are non-null even when nothing has been saved into
		/// them; the other reference fields start as null.
		/// </summary>
		public List<string> searchResults = new List<string>();
		public List<string> searchesChecked = new List<string>();
	}
}

public class AutoSaveTutorialData
{
	/// <summary>
	/// Step states keyed by tutorial step identifier.
	/// </summary>
	public Dictionary<string, BackendTutorialStepStates> StepsStates;
}
