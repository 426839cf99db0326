/*
 * Sets up Amplitude analytics during loading and records one boot event per run. Execution
 * initializes a file storage named "Amplitude" and then the offline profile storage built on it,
 * in that order. It then hands that storage to AmplitudeManager, fills the identity header fields,
 * initializes the property handlers and logs the boot event. Notification and user-info listeners
 * are attached when injection completes, so a notification that arrives before Execution still
 * marks the boot event. Dispose takes the analytics down and marks the next boot as a restart.
 */
using System;
using System.ComponentModel;
using Selrolor.Playlive.Services;
using Selrolor.Zombicide.Authentication;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Profiles;
using Selrolor.Zombicide.PushNotifications;
using Selrolor.Zombicide.Services.AmplitudeSDK;
using Selrolor.Zombicide.Services.AmplitudeSDK.Events;
using Selrolor.Zombicide.Services.AmplitudeSDK.Handlers;
using Selrolor.Zombicide.Services.PlayRealSDK;
using Selrolor.Zombicide.Tools;
using RSG;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public class AmplitudeLoaderHandler : LoaderHandler, IDisposable
	{
		[Inject]
		private AuthenticationLogin login;

		[Inject]
		private IPushNotificationService oneSignalManager;

		[Inject]
		private PlayRealUserInfo playRealUserInfo;

		/// <summary>
		/// Set by either notification callback. Nothing in this class clears it, so after a restart
		/// it still reports an earlier notification.
		/// </summary>
		private bool isPusNotificationRecived;

		/// <summary>
		/// False on the first boot and true after any Dispose; the next boot event reports it as a
		/// restart.
		/// </summary>
		private bool isRestarted;

		[SerializeField]
		private AmplitudePropertyHandler[] handlers;

		/// <summary>
		/// Runs as a Zenject injection method after the fields are filled. Each subscription is
		/// skipped when its service was not bound, and OnDestroy removes the same subscriptions.
		/// </summary>
		[Inject]
		private void Install()
		{
			if (playRealUserInfo != null)
			{
				playRealUserInfo.PropertyChanged += OnPlayRealUserInfoPropertyChanged;
			}
			if (oneSignalManager != null)
			{
				oneSignalManager.NotificationOpened += OnOneSignalNotificationOpened;
				oneSignalManager.NotificationReceived += OnOneSignalNotificationReceived;
			}
		}

		public void Dispose()
		{
			IsDone = false;
			for (int i = 0; i < handlers.Length; i++)
			{
				AmplitudePropertyHandler handler = handlers[i];
				if (handler != null)
				{
					handler.Dispose();
				}
			}
			AmplitudeManager.Dispose();
			isRestarted = true;
		}

		private string GetFirstPartyUserId()
		{
			// Falls back to the literal text "NULL" when the platform user is missing, not
			// authenticated or has an empty id, so the header never gets an empty value.
			return Social.localUser != null && Social.localUser.authenticated && !string.IsNullOrEmpty(Social.localUser.id) ? Social.localUser.id : "NULL";
		}

		private string GetPlayliveUserId()
		{
			return Registry.SessionProvider != null && Registry.SessionProvider.Session != null && !string.IsNullOrEmpty(Registry.SessionProvider.Session.AccountId) ? Registry.SessionProvider.Session.AccountId : "NULL";
		}

		private string GetUserId()
		{
			// Only positive ids count: user_id 0 gives "NULL", and user_id 42 gives "42".
			return playRealUserInfo != null && playRealUserInfo.user_id > 0 ? playRealUserInfo.user_id.ToString() : "NULL";
		}

		private void OnOneSignalNotificationOpened(OSNotificationOpenedResult result)
		{
			isPusNotificationRecived = true;
		}

		private void OnOneSignalNotificationReceived(OSNotification notification)
		{
			isPusNotificationRecived = true;
		}

		private void OnPlayRealUserInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Any property change, not only a change of the id, sends the current user id again.
			AmplitudeManager.SetUserId(GetUserId());
		}

		protected override void Execution()
		{
			BackendFileStorage localStorage = new BackendFileStorage("Amplitude", null);
			IBackendProfile profile = Singleton<BackendManager>.Instance.Data.PlayerProfile;
			BackendOfflineStorageNoPlaylive storage = new BackendOfflineStorageNoPlaylive(profile, localStorage);
			// Sequence waits for the file storage before it initializes the offline storage that
			// wraps it. A rejection from either step skips straight to RequestRestart.
			Promise.Sequence(
					() => localStorage.Initialize(),
					() => storage.Initialize())
				.Then(() =>
				{
					AmplitudeManager.Initialize(storage);
					AmplitudeManager.Header["user_id_first_party"] = GetFirstPartyUserId();
					AmplitudeManager.Header["playlive_id"] = GetPlayliveUserId();
					AmplitudeManager.SetUserId(GetUserId());
					if (handlers.Length != 0)
					{
						for (int i = 0; i < handlers.Length; i++)
						{
							AmplitudePropertyHandler handler = handlers[i];
							if (handler != null)
							{
								handler.Initialize();
							}
						}
					}
					// The notification and restart flags are read at this moment, so a
					// notification that arrives later does not change this boot event.
					AmplitudeAppBootEvent bootEvent = new AmplitudeAppBootEvent();
					bootEvent.IsPusNotificationRecived = isPusNotificationRecived;
					bootEvent.IsRestarted = isRestarted;
					bootEvent.LogEvent();
					AmplitudeManager.AllowLogEvents();
				})
				.Then(Done, ProjectRestarter.RequestRestart);
		}

		private void OnDestroy()
		{
			if (playRealUserInfo != null)
			{
				playRealUserInfo.PropertyChanged -= OnPlayRealUserInfoPropertyChanged;
			}
			if (oneSignalManager != null)
			{
				oneSignalManager.NotificationOpened -= OnOneSignalNotificationOpened;
				oneSignalManager.NotificationReceived -= OnOneSignalNotificationReceived;
			}
		}
	}
}
