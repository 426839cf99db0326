/*
 * Available only when a login exists and its account id is non-empty.
 */
using Selrolor.Zombicide.Authentication;

namespace Selrolor.Zombicide.UI.PlayliveSDK
{
	public class UIPlayliveAccountIdAvailability : UIAvailability<AuthenticationLogin>
	{
		protected override bool GetAvailability()
		{
			return Data != null && !string.IsNullOrEmpty(Data.AccountId);
		}
	}
}
