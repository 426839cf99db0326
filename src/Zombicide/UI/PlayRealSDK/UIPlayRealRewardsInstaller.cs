/*
 * View that passes the injected PlayRealUserInfo on to its children on each refresh. The info's
 * UILayout goes to promopack layout containers, and the info itself goes to rewardable containers.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.Services.PlayRealSDK;
using Zenject;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealRewardsInstaller : UIView<PlayRealUserInfo>
    {
        [Inject]
        public override void Install(PlayRealUserInfo value) {
            base.Install(value);
        }

        protected override bool IsRefreshableOnEnable() {
            return true;
        }

        public override void Refresh() {
            UIContainer<IBackendUILayoutPromopack>.InstallInChildren(gameObject, Data?.UILayout);
            // Data is installed as IRewardable, so PlayRealUserInfo has to convert to that
            // interface.
            UIContainer<IRewardable>.InstallInChildren(gameObject, Data);
        }
    }
}
