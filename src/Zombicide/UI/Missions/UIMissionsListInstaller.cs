/*
 * Installs the backend's missions into a fixed set of mission buttons, sending mission i and its
 * static info to button i.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionsListInstaller : UIRefreshable
    {
        [SerializeField] private Transform[] _missionButtons;

        public override void Dispose()
        {
            // Clears the mission list installed in the children by installing null.
            UIContainer<IList<IBackendMission>>.InstallInChildren(this, null);
        }

        public override void Refresh()
        {
            // Refresh does nothing until the BackendManager singleton exists.
            var backendManager = Singleton<BackendManager>.Instance;
            if (backendManager == null)
            {
                return;
            }

            var missions = backendManager.Data.Missions.Values;
            for (var i = 0; i < _missionButtons.Length; i++)
            {
                // Null buttons are skipped. Buttons beyond the mission count keep whatever was
                // installed in them before.
                if (null == _missionButtons[i] || missions.Count <= i) continue;

                UIContainer<IBackendMission>.InstallInChildren(_missionButtons[i].gameObject, missions[i]);
                UIContainer<IBackendMissionStaticInfo>.InstallInChildren(_missionButtons[i].gameObject, missions[i].StaticInfo);
            }
        }
    }
}
