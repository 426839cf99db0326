/*
 * Reports the injected PlayRealUserInfo as available only when it exists and its IsEmpty is false.
 */
using Selrolor.Zombicide.Services.PlayRealSDK;
using Zenject;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealUserInfoAvailability : UIAvailability<PlayRealUserInfo>
    {
        [Inject]
        public override void Install(PlayRealUserInfo value) {
            base.Install(value);
        }

        protected override bool GetAvailability() {
            return Data != null && !Data.IsEmpty;
        }
    }
}
