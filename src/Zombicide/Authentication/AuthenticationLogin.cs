/*
 * Logs in through the Playlive SDK session helpers and remembers the last account id in
 * PlayerPrefs. Login starts a coroutine on BackendCoroutines that makes sure credentials exist,
 * installs a fresh PlayliveNoPlayliveSessionProvider, waits for its session, stores the account id
 * and then resolves the returned promise. Logout and Reset swap the provider or wipe stored
 * credentials, and every state change raises PropertyChanged with an empty name so bound views
 * refresh all properties.
 */
using System.ComponentModel;
using System.Collections;
using UnityEngine;
using Selrolor.Zombicide.Backend;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Services;
using Selrolor.Zombicide.Services.PlayliveSDK;
using Selrolor.Authentication;

namespace Selrolor.Zombicide.Authentication
{
	public class AuthenticationLogin : INotifyPropertyChanged
	{
		/// <summary>
		/// PlayerPrefs key for the id of the last account that logged in.
		/// </summary>
		private const string LAST_LOGGED_ACCOUNT_ID = "Selrolor.Authentication.AccountId";

		public string AccountId
		{
			get
			{
				string accountId = PlayerPrefs.GetString(LAST_LOGGED_ACCOUNT_ID);
				// An empty stored string is reported as null, so callers need to check null only.
				return !string.IsNullOrEmpty(accountId) ? accountId : null;
			}
			// Null or empty deletes the key instead of storing an empty string, and Save flushes
			// at once so the id survives a crash.
			private set
			{
				if(string.IsNullOrEmpty(value))
				{
					PlayerPrefs.DeleteKey(LAST_LOGGED_ACCOUNT_ID);
				}
				else
				{
					PlayerPrefs.SetString(LAST_LOGGED_ACCOUNT_ID, value);
				}
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// True only when a session provider is registered and reports a valid session.
		/// </summary>
		public bool IsLoggedIn => (null != Registry.SessionProvider) && Registry.SessionProvider.IsSessionValid;

		/// <summary>
		/// Returns right away; the promise settles when the coroutine finishes on
		/// BackendCoroutines.
		/// </summary>
		public Promise Login(IEmailPasswordCredentialSource credentialsSource = null)
		{
			Promise promise = new Promise();
			BackendCoroutines.StartCoroutine(LoginCoroutine(promise, credentialsSource));
			return promise;
		}

		/// <summary>
		/// Replacing the provider with a new one drops the old session; the stored account id and
		/// credentials are kept for the next Login.
		/// </summary>
		public void Logout()
		{
			MultiSessionHelper.CurrentSessionProvider = new PlayliveNoPlayliveSessionProvider();
			// An empty property name tells INotifyPropertyChanged listeners that all properties
			// may have changed.
			NotifyPropertyChanged(string.Empty);
		}

		/// <summary>
		/// Wipes the credentials saved under this application id and the remembered account id, so
		/// the next Login without an explicit source starts from default credentials.
		/// </summary>
		public void Reset()
		{
			new PlayerPrefsEmailPasswordCredentialSource(Registry.ApplicationId).Reset();
			AccountId = null;
			NotifyPropertyChanged(string.Empty);
		}

		/// <summary>
		/// Steps run in order, each only while error is still null, so a later step never runs
		/// after an earlier one failed.
		/// </summary>
		private IEnumerator LoginCoroutine(Promise promise, IEmailPasswordCredentialSource credentialsSource = null)
		{
			System.Exception error = null;
			if (null == error)
			{
				// Without a caller-supplied source, credentials are read from PlayerPrefs under
				// the current application id.
				credentialsSource = credentialsSource ?? new PlayerPrefsEmailPasswordCredentialSource(Registry.ApplicationId);

				EmailPasswordLoginData loginData;
				// If nothing can be loaded, the default PlayliveNoPlaylive login data is saved, so
				// the session below always has credentials to use.
				if(!credentialsSource.Load(out loginData))
                {
					credentialsSource.Save(PlayliveNoPlaylive.EmailPasswordLoginData);
                }

				// A new provider is installed each time, so a retry does not reuse an earlier
				// session.
				MultiSessionHelper.CurrentSessionProvider = new PlayliveNoPlayliveSessionProvider();

				// The coroutine waits here until CreateSession finishes before reading the
				// session.
				yield return MultiSessionHelper.CurrentSessionProvider.CreateSession();
			}

			if (null == error)
			{
				// Reads the account id through Registry.SessionProvider and saves it to
				// PlayerPrefs through the AccountId setter.
				AccountId = Registry.SessionProvider.Session.AccountId;
			}

			if (null == error)
			{
				// Clears the login data held by the provider once the session exists.
				Registry.SessionProvider.LoginData = null;
			}

			if (null == error)
			{
				Debug.Log($"[Authentication] Login to {Registry.ApplicationId} succeeded AccountId = {Registry.SessionProvider.Session.AccountId}");
				// Listeners are notified before the promise resolves, so bound views have updated
				// state when the promise's callbacks run.
				NotifyPropertyChanged(string.Empty);
				promise.Resolve();
			}
			else
			{
				Debug.LogError($"[Authentication] Login to {Registry.ApplicationId} failed with Error = {error}");
				promise.Reject(error);
			}
		}

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The null-conditional invoke makes raising the event harmless when nobody subscribed.
		/// </summary>
		private void NotifyPropertyChanged(string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
