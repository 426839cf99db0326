/*
 * Starts the first story mission automatically for a player who has not yet passed it. After early
 * returns for a disabled tutorial, an already chosen scene or missing backend data, it takes the
 * first mission of the first story chapter. Through a promise chain it then defines the team for
 * that mission and updates the members, and it loads the board scene only if every member holds a
 * weapon. A failure in the chain logs the error and requests a project restart.
 */
using System;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;
using RSG;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionStartFirstMissionAction : UIAction
	{
		/// <summary>
		/// Read through the singleton on each access, so the checks below see the current backend
		/// data.
		/// </summary>
		private BackendData BackendData
		{
			get
			{
				return Singleton<BackendManager>.Instance.Data;
			}
		}

		[Inject]
		private ProjectLoader projectLoader = default(ProjectLoader);

		protected override void Execution()
		{
			if (Parameters.DisabledTutorial)
			{
				return;
			}

			// A non-empty scene id bound under this key takes precedence over auto-starting the
			// first mission.
			var sceneToLoad = ZenjectLocator.Container.TryResolveId<string>("scene_to_load_id");
			if (!string.IsNullOrEmpty(sceneToLoad))
			{
				return;
			}
			if (BackendData == null)
			{
				return;
			}
			if (BackendData.Characters == null)
			{
				return;
			}
			if (BackendData.Characters == null)
			{
				return;
			}
			if (BackendData.Characters == null)
			{
				return;
			}
			if (BackendData.Team == null)
			{
				return;
			}

			IBackendChapter firstStoryChapter = null;
			IBackendMission firstMission = null;
			// The first chapter and mission are taken in the order the backend returns them.
			firstStoryChapter = BackendData.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).FirstOrDefault();
			firstMission = firstStoryChapter != null ? firstStoryChapter.Missions.FirstOrDefault() : null;

			// A missing story chapter or mission counts as passed, so nothing starts; only an
			// existing, unpassed first mission continues.
			bool firstMissionPassed = firstMission == null || firstMission.IsMissionPassed;
			if (firstMissionPassed)
			{
				return;
			}

			var team = BackendData.Team;

			// Starting from a resolved promise runs DefineMissionTeam inside the chain, so an
			// exception it throws becomes a rejection handled below.
			Promise.Resolved()
				.Then(()=>
				{
					team.DefineMissionTeam(firstMission);
					// Returning the update promise makes the next step wait for the members to be
					// updated.
					return team.UpdateMembers();
				})
				.Then(()=>
				{
					// A member counts as unarmed only when both hands are empty; a weapon in
					// either hand is enough.
					bool allCharactersEquipped = team.Members.FirstOrDefault(character => character.Hands.LeftHandWeapon == null && character.Hands.RightHandWeapon == null) == null;
					if (allCharactersEquipped)
					{
						LoadScene(firstMission.Id);
					}
					else
					{
						Debug.LogError("[Loading] One or more team members have no assigned weapon. First mission will not be started automatically", this);
					}
				},
				(e) =>
				{
					// A failure while defining the team or updating its members lands here and
					// requests a restart after logging.
					Debug.LogError(string.Format("[Loading] Starting first mission failed with Error = {0}", e), this);
					ProjectRestarter.RequestRestart();
				})
				;
		}

		/// <summary>
		/// Loads the board scene through the injected loader and binds the mission id for
		/// BoardGameSetuper only; without a loader it returns quietly.
		/// </summary>
		private void LoadScene(string missionId)
		{
			if (projectLoader == null)
			{
				return;
			}
			if (null != projectLoader)
			{
				projectLoader.LoadSceneAsync("BoardGameScene", LoadSceneMode.Single, container =>
				{
					container.BindInstance(missionId).WhenInjectedInto<BoardGameSetuper>();
				});
			}
			else
			{
				SceneManager.LoadScene("BoardGameScene");
			}
		}

	}
}
