/*
 * Exposes account deletion, lookup and renaming as promise-returning calls; in this build each one
 * returns a promise already rejected with BackendNoPlaylive.NotImplementedException, so only
 * callers' rejection handlers run.
 */
using Selrolor.Zombicide.Backend;
using RSG;
using Zenject;
using Selrolor.Authentication;
using Selrolor.Zombicide.Services;
using Selrolor.Zombicide.Services.PlayliveSDK;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Authentication
{
	public class AuthenticationAccountsManaging
	{
		/// <summary>
		/// Filled by Zenject field injection; none of the methods shown read it.
		/// </summary>
		[Inject]
		private AuthenticationLogin login;

		public IPromise DeleteAccount(ISessionProvider sessionProvider = null)
		{
			return Promise.Rejected(BackendNoPlaylive.NotImplementedException);
		}

		public IPromise<ISessionProvider> FindAccount(IEmailPasswordCredentialSource credentialsSource)
		{
			return Promise<ISessionProvider>.Rejected(BackendNoPlaylive.NotImplementedException);
		}

		public IPromise RenameAccount(IEmailPasswordCredentialSource credentialsSource, ISessionProvider sessionProvider = null)
		{
			return Promise.Rejected(BackendNoPlaylive.NotImplementedException);
		}
	}
}
