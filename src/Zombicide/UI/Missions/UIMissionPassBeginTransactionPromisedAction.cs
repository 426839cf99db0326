/*
 * Supplies the promise for a promised UI action by starting a mission-pass transaction with
 * default settings on the installed mission. It returns null when no mission is installed.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.UI.DB;
using RSG;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionPassBeginTransactionPromisedAction : UIDbPromisedAction<IBackendMission>
    {
        protected override IPromise GetPromise()
        {
            IPromise result = null;
            result = Data != null ? Data.BeginMissionPassTransaction(new BackendMissionPassSettings()) : null;
            return result;
        }
    }
}
