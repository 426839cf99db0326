/*
 * Login step that logs in through the injected AuthenticationLogin, completes on success and
 * requests a project restart on failure. When the first attempt fails with
 * UndefinedObjectException, the login is reset and tried once more, and a second failure is passed
 * on. Dispose logs out if logged in.
 */
using System;
using UnityEngine;
using RSG;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.Services;
using Selrolor.Zombicide.Loading.Progress;
using Selrolor.Zombicide.Constants;
using Selrolor.Playlive;
using Selrolor.Authentication;
using Zenject;

namespace Selrolor.Zombicide.Loading {
	public class LoginLoaderHandler : LoaderHandler, IDisposable {

		#region Inspector

		[Zenject.Inject]
		private Selrolor.Zombicide.Authentication.AuthenticationLogin login;

		#endregion



		#region Progress

		protected override LoaderProgressPartInformation LoaderProgressPartGetInformation() {

			return ConstantsLoading.PART_06_LOGIN;

		}

		#endregion



		#region Methods

		public void Dispose() {

			IsDone = false;

			if (login != null && login.IsLoggedIn) {

				login.Logout();

			}

		}

		protected override void Execution() {

			if (login != null) {

				Promise loginPromise = new Promise((resolve, reject) => {

					login.Login().Done(resolve, (e) => {

						if (e is UndefinedObjectException) {

							// The stored credentials are read only for the log message; the retry
							// does not use them.
							PlayerPrefsEmailPasswordCredentialSource credentialSource = new PlayerPrefsEmailPasswordCredentialSource(Registry.ApplicationId);

							EmailPasswordLoginData credentials;
							credentialSource.Load(out credentials);

							Debug.LogError($"[Loader] Failed to login with Email = {credentials.EmailAddress}. Credentials will be reseted and login will be proceed with creating new account");

							login.Reset();
							// The retry settles the outer promise directly, so there is at most
							// one retry.
							login.Login().Done(resolve, reject);

						} else {

							reject(e);

						}

					});

				});

				loginPromise.Done(Done, ProjectRestarter.RequestRestart);

			} else {

				ProjectRestarter.RequestRestart(new InvalidOperationException("Login service is not defined"));

			}

		}

		#endregion

	}
}
