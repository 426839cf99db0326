/*
 * Looks up a mission by an id set in the inspector and installs it into child views, but only once
 * the backend database is initialized. An empty id or one not found among the backend missions
 * logs an error and installs nothing.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Missions
{
	public sealed class UIMissionInstallerById : UIInstallerById<IBackendMission> 
	{
		[SerializeField]
		private string missionId;

		protected override string GetId()
		{
			return missionId;
		}

		public override void Refresh()
		{
			if (!IsDbInitialized)
				return;

			IBackendMission backendObject;
			if (!string.IsNullOrEmpty(Id) && Singleton<BackendManager>.Instance.Data.Missions.TryGetValue(Id, out backendObject))
			{
				UIContainer<IBackendMission>.InstallInChildren(this, backendObject);
			}
			else
			{
				Debug.LogError("[UI] Selected unsupported mission", this);
			}
		}

	}
}
