/*
 * Shows the login's account id whenever a text component is present.
 */
using Selrolor.Zombicide.Authentication;

namespace Selrolor.Zombicide.UI.PlayliveSDK
{
	public class UIPlayliveAccountId : UITextView<AuthenticationLogin>
	{
		public override void Refresh()
		{
			if (UIText != null)
			{
				UIText.Format(Data?.AccountId);
			}
		}
	}
}
