/*
 * Installs one fixed story mission, looked up by key, into its children on enable, and into the
 * assigned popup on request.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UIMissionTempInstaller : MonoBehaviour
	{
		private void OnEnable()
		{
			UIContainer<IBackendMission>.InstallInChildren(this, BackendManager.Instance.Data.Missions["ms_story_1_1_1"]);
		}

		public void InstallInPopup()
		{
			// A time scale of zero halts scaled time, such as animations and tweens that use it,
			// while the popup is shown.
			Time.timeScale = 0.0f;
			UIContainer<IBackendMission>.InstallInChildren(popup, BackendManager.Instance.Data.Missions["ms_story_1_1_1"]);
		}

		public Transform popup;
	}
}
