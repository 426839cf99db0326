/*
 * Starts the first story mission automatically for a new player. Execution checks, in turn,
 * whether the tutorial is disabled, a scene is already chosen, the backend data, characters or
 * team are missing, or the first story mission is already passed. It finishes without any action
 * at the first check that holds. Otherwise it sets the mission team and refreshes its members.
 * When every member holds a weapon, it binds the board game scene and an extra binding that passes
 * the mission id to BoardGameSetuper.
 */
using System;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Teams;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Tools;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public class FirstStartLoaderHandler : LoaderHandler, IDisposable
	{
		private BackendData BackendData
		{
			get
			{
				return Singleton<BackendManager>.Instance.Data;
			}
		}

		public void Dispose()
		{
			IsDone = false;
			ZenjectLocator.Container.UnbindId<string>("scene_to_load_id");
			ZenjectLocator.Container.UnbindId<Action<DiContainer>>("scene_to_load_extra_bindings");
		}

		protected override void Execution()
		{
			if (Parameters.DisabledTutorial)
			{
				Done();
			}
			// Each later step is guarded by !IsDone, so once a check has called Done the remaining
			// checks are skipped.
			if (!IsDone)
			{
				string sceneToLoadId = ZenjectLocator.Container.TryResolveId<string>("scene_to_load_id");
				if (!string.IsNullOrEmpty(sceneToLoadId))
				{
					Done();
				}
			}
			if (!IsDone && BackendData == null)
			{
				Done();
			}
			if (!IsDone && BackendData.Characters == null)
			{
				Done();
			}
			if (!IsDone && BackendData.Team == null)
			{
				Done();
			}
			IBackendChapter storyChapter = null;
			IBackendMission firstMission = null;
			if (!IsDone)
			{
				storyChapter = BackendData.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).FirstOrDefault();
				firstMission = storyChapter != null ? storyChapter.Missions.FirstOrDefault() : null;
				// A missing story chapter or an empty mission list counts as passed. A null
				// storyChapter gives a null firstMission, so isFirstMissionPassed is true and
				// nothing is started.
				bool isFirstMissionPassed = firstMission == null || firstMission.IsMissionPassed;
				if (isFirstMissionPassed)
				{
					Done();
				}
			}
			if (!IsDone)
			{
				IBackendTeam team = BackendData.Team;
				Promise.Resolved()
					.Then(() =>
					{
						team.DefineMissionTeam(firstMission);
						return team.UpdateMembers();
					})
					.Then(() =>
					{
						// FirstOrDefault looks for a member with both hands empty. A member
						// holding one weapon counts as armed, and an empty member list counts as
						// all armed.
						bool allMembersArmed = team.Members.FirstOrDefault(character => character.Hands.LeftHandWeapon == null && character.Hands.RightHandWeapon == null) == null;
						if (allMembersArmed)
						{
							ZenjectLocator.Container.Bind<string>().WithId("scene_to_load_id").FromInstance("BoardGameScene");
							ZenjectLocator.Container.Bind<Action<DiContainer>>().WithId("scene_to_load_extra_bindings").FromInstance(container =>
							{
								container.BindInstance(((IId)firstMission).Id).WhenInjectedInto<BoardGameSetuper>();
							});
						}
						else
						{
							Debug.LogError("[Loading] One or more team members have no assigned weapon. First mission will not be started automatically", this);
						}
						Done();
					}, e =>
					{
						Debug.LogError(string.Format("[Loading] Starting first mission failed with Error = {0}", e), this);
						ProjectRestarter.RequestRestart(null);
					});
			}
		}
	}
}
