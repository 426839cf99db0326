/*
 * Builds read-only mission metadata from a backend resource's property dictionary in its
 * constructor: chapter, description, counts, length and goal type, plus a display title and a sort
 * order derived from the id and chapter strings. The recommended class, required character,
 * required mission and the begin and end dialogues are held as lazy links into backendData's
 * catalogs and are read through their properties. In-game settings are built from the same
 * resource, and the characters count and level are read through them.
 */
using System;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Dialogues;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Missions
{
	public class BackendMissionStaticInfo : BackendEntity, IBackendMissionStaticInfo
	{
		/// <summary>
		/// Chapter weight in Order; missions sort by chapter, then number, while mission numbers
		/// stay below 1024.
		/// </summary>
		private const int MAX_MISSIONS_COUNT_IN_CHAPTER_FOR_ORDER_CALCUALTION = 1024;

		private const string TITLE_FORMAT = "{0}-{1}";

		private const string PROPERTY_KEY_FOR_BEGIN_DIALOG = "begin_dialog";

		private const string PROPERTY_KEY_FOR_CHAPTER = "chapter";

		private const string PROPERTY_KEY_FOR_CRATES_PROBABILITY = "crates_probability";

		private const string PROPERTY_KEY_FOR_DESCRIPTION = "descript";

		private const string PROPERTY_KEY_FOR_END_DIALOG = "end_dialog";

		private const string PROPERTY_KEY_FOR_GOAL_TYPE = "goal_type";

		private const string PROPERTY_KEY_FOR_LENGTH = "length";

		private const string PROPERTY_KEY_FOR_OBJECTIVES_COUNT = "objectives_count";								

		private const string PROPERTY_KEY_FOR_RECOMMENDED_CLASS = "recommend_class";

		private const string PROPERTY_KEY_FOR_RECOMMENDED_OPEN_DOOR = "recommend_open_door";
				
		private const string PROPERTY_KEY_FOR_REQUIRED_CHARACTER = "required_character";

		private const string PROPERTY_KEY_FOR_REQUIRED_MISSION = "required_mission";

		private readonly BackendLazyLink<IBackendDialog> beginDialog = null;

		private readonly BackendLazyLink<IBackendDialog> endDialog = null;

		private readonly BackendLazyLink<IClass> requredClass = null;

		private readonly BackendLazyLink<ICharacter> requredCharacter = null;

		private readonly BackendLazyLink<IBackendMission> requredMission = null;
		
		
		public BackendMissionStaticInfo(BaseResource source, IBackendMissionsCatalog parent, BackendData backendData) : base(source)
		{
			Chapter = BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_CHAPTER);
			// Read as an integer and widened to float; a missing key gives 0.
			CratesProbability = BackendHelpers.GetIntSafely(Properties, PROPERTY_KEY_FOR_CRATES_PROBABILITY) ?? 0F;
			Description = BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_DESCRIPTION);
			// Number is the id's text after its last underscore, while ChapterNumber is the
			// second-to-last underscore-separated part of the chapter string.
			Number = BackendHelpers.GetLastPartOfString(Id, "_");
			ChapterNumber = BackendHelpers.GetPenultPartOfString(Chapter, "_");
			string missionNumberForTitle = BackendHelpers.GetLastPartOfString(Id, "_");
			string chapterNumberForTitle = ConvertNumberToLetter(BackendHelpers.GetPenultPartOfString(Id, "_"));
			// With ChapterNumber "3" and mission number "7" the title is "3-7".
			Title = string.Format(TITLE_FORMAT, ChapterNumber, missionNumberForTitle, chapterNumberForTitle);
			ObjectivesCount = BackendHelpers.GetIntSafely(Properties, PROPERTY_KEY_FOR_OBJECTIVES_COUNT) ?? 0;
			// For example mission 7 in chapter 3 gives 7 + 3 × 1024 = 3079, so chapter-3 missions
			// numbered below 1024 order before any chapter-4 mission.
			Order = BackendHelpers.ConvertToIntSafely(Number) + BackendHelpers.ConvertToIntSafely(ChapterNumber) * MAX_MISSIONS_COUNT_IN_CHAPTER_FOR_ORDER_CALCUALTION;
			// Each link is created only when its key is present; otherwise the shared empty link
			// is used. A present key stores its id together with the matching backendData catalog,
			// and the target is read later through the link's Value.
			requredClass = source.Properties.ContainsKey(PROPERTY_KEY_FOR_RECOMMENDED_CLASS) ? new BackendLazyLink<IClass>(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_RECOMMENDED_CLASS), backendData.Classes, null) : BackendLazyLink<IClass>.empty;
			requredCharacter = source.Properties.ContainsKey(PROPERTY_KEY_FOR_REQUIRED_CHARACTER) ? new BackendLazyLink<ICharacter>(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_REQUIRED_CHARACTER), backendData.Characters, null) : BackendLazyLink<ICharacter>.empty;
			requredMission = source.Properties.ContainsKey(PROPERTY_KEY_FOR_REQUIRED_MISSION) ? new BackendLazyLink<IBackendMission>(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_REQUIRED_MISSION), backendData.Missions, null) : BackendLazyLink<IBackendMission>.empty;
			// Read from the "recommend_open_door" key; a missing key gives false.
			RequiredOpenDoor = BackendHelpers.GetBoolSafely(Properties, PROPERTY_KEY_FOR_RECOMMENDED_OPEN_DOOR) ?? false;			
			beginDialog = source.Properties.ContainsKey(PROPERTY_KEY_FOR_BEGIN_DIALOG) ? new BackendLazyLink<IBackendDialog>(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_BEGIN_DIALOG), backendData.Dialogues, null) : BackendLazyLink<IBackendDialog>.empty;
			endDialog = source.Properties.ContainsKey(PROPERTY_KEY_FOR_END_DIALOG) ? new BackendLazyLink<IBackendDialog>(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_END_DIALOG), backendData.Dialogues, null) : BackendLazyLink<IBackendDialog>.empty;
			// Length and GoalType are mapped from their id strings by ConstantsMissions.
			Length = ConstantsMissions.GetLengthById(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_LENGTH));
			GoalType = ConstantsMissions.GetGoalTypeById(BackendHelpers.GetStringSafely(Properties, PROPERTY_KEY_FOR_GOAL_TYPE));
			// Built from the same source resource; CharactersCount and Level read through it, so
			// they rely on this assignment.
			IngameSettings = new BackendMissionIngameSettings(source, backendData);			
		}


		/// <summary>
		/// Read through the lazy link on each access; a mission without the begin_dialog key uses
		/// the empty link.
		/// </summary>
		public IBackendDialog BeginDialog
		{
			get
			{
				return beginDialog.Value;
			}
		}


		public string Chapter
		{
			get;
			private set;
		}


		public string ChapterNumber
		{
			get;
			private set;
		}


		/// <summary>
		/// Delegates to IngameSettings rather than being parsed here.
		/// </summary>
		public int CharactersCount
		{
			get
			{
				return IngameSettings.CharactersCount;
			}
		}


		public float CratesProbability
		{
			get;
			private set;
		}


		public IBackendMissionIngameSettings IngameSettings
		{
			get;
			private set;
		}


		public string Description
		{
			get;
			private set;
		}


		public IBackendDialog EndDialog
		{
			get
			{
				return endDialog.Value;
			}
		}


		public ConstantsMissions.GoalType GoalType
		{
			get;
			private set;
		}
	

		public ConstantsMissions.Length Length
		{
			get;
			private set;
		}


		public string Level
		{
			get
			{
				return IngameSettings.Level;
			}
		}


		public string Number
		{
			get;
			private set;
		}


		public int ObjectivesCount
		{
			get;
			private set;
		}


		public int Order
		{
			get;
			private set;
		}


		public IClass RequredClass
		{
			get
			{
				return requredClass.Value;
			}
		}


		public ICharacter RequiredCharacter
		{
			get
			{
				return requredCharacter.Value;
			}
		}


		public IBackendMission RequiredMission
		{
			get
			{
				return requredMission.Value;
			}
		}


		public bool RequiredOpenDoor
		{
			get;
			private set;
		}


		public string Title
		{
			get;
			private set;
		}


		/// <summary>
		/// Maps "1", "2" and "3" to "A", "B" and "C", returns any other text unchanged, and returns
		/// null for null or empty input.
		/// </summary>
		private static string ConvertNumberToLetter(string number)
		{
			if (string.IsNullOrEmpty(number))
			{
				return null;
			}
			if (string.Equals(number, "1"))
			{
				return "A";
			}
			if (string.Equals(number, "2"))
			{
				return "B";
			}
			if (string.Equals(number, "3"))
			{
				return "C";
			}
			return number;
		}
	}
}
