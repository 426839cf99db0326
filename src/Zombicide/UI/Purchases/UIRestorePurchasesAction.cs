/*
 * Basic action that asks the backend IAP service to restore purchases when it is executed.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Purchases {

	public class UIRestorePurchasesAction : Types.BasicAction {
		public override void Execute() {
			Singleton<BackendManager>.Instance.Data.IAP.RestorePurchases();
			
		}
	}
}
