/*
 * On install, reads the mission's pass transaction state once and installs two things into
 * children: the pass rewards promotion as an IBuyable, and that state. The state is kept in a
 * field. A null mission installs nothing and leaves the field as it was.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;
using DG.Tweening;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI.Missions;
using Zenject;

namespace Selrolor.Zombicide.UI.Missions
{
    public class UIMissionRewardsScreenInstaller : UIContainer<IBackendMission>
    {
        private BackendMissionPassTransactionState _passTransactionState;

        protected override void OnInstall(IBackendMission value)
        {
            base.OnInstall(value);

            if (Data == null) return;
            
            _passTransactionState = Data.GetMissionPassTransactionState();

            UIContainer<IBuyable>.InstallInChildren(this, Data.MissionPassRewardsPromotion);
            UIContainer<BackendMissionPassTransactionState>.InstallInChildren(this, _passTransactionState);
        }
    }
}
