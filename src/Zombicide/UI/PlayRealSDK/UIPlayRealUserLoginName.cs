/*
 * Text view that shows the injected PlayRealUserInfo's login_name after the base refresh runs.
 */
using Selrolor.Zombicide.Services.PlayRealSDK;
using Zenject;

namespace Selrolor.Zombicide.UI.PlayRealSDK
{
    public class UIPlayRealUserLoginName : UITextView<PlayRealUserInfo>
    {
        [Inject]
        public override void Install(PlayRealUserInfo value) {
            base.Install(value);
        }

        public override void Refresh() {
            base.Refresh();

            if (UIText != null) {
                // Null is passed to Format when no user info is installed.
                UIText.Format(Data?.login_name);
            }
        }
    }
}
