/*
 * Installs the login that Zenject injects, as soon as it is injected.
 */
using Selrolor.Zombicide.Authentication;
using Zenject;

namespace Selrolor.Zombicide.UI.PlayliveSDK
{
	public class UIPlayliveInstaller : UIInstaller<AuthenticationLogin>
	{
		[Inject]
		private void Initialize(AuthenticationLogin data)
		{
			Install(data);
		}
	}
}
