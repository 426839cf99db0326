/*
 * On refresh, finds a mission in the backend DB whose pass transaction is active and installs it
 * into child mission containers. Nothing happens without a DB or an active mission.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using RSG;
using UnityEngine;
using Selrolor.Playlive.Logging;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using System.Linq;
using Selrolor.Zombicide.UI.Missions;
using Zenject;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardOpenTransactionInstaller : UIInstallerByBackend
    {
        public override void Refresh()
        {
            if (Db == null) return;

            // If several missions are active, the first in the Values enumeration order is used.
            var mission = Db.Missions.Values
                .Where(x => x.IsMissionPassTransactionActive)
                .FirstOrDefault();

            if (mission == null) return;

            UIContainer<IBackendMission>.InstallInChildren(gameObject, mission);
        }
    }
}
