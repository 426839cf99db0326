/*
 * Loading step that initializes each configured push notification handler and refreshes its
 * pushes, and whose Dispose disposes each handler. Null entries are skipped, and a missing or
 * empty array completes at once.
 */
using System;
using Selrolor.Zombicide.PushNotifications;

namespace Selrolor.Zombicide.Loading {
	public class PushNotificationsLoaderHandler : LoaderHandler, IDisposable {

		#region Inspector

		[UnityEngine.SerializeField]
		private PushNotificationHandler[] handlers;

		#endregion



		#region Methods

		public void Dispose() {

			IsDone = false;

			if (handlers == null || handlers.Length == 0) {

				return;

			}

			for (int i = 0; i < handlers.Length; ++i) {

				var handler = handlers[i];

				if (handler != null) {

					handler.Dispose();

				}

			}

		}

		protected override void Execution() {

			if (handlers == null || handlers.Length == 0) {

				// Completion is signalled by setting IsDone directly, here and after the loop.
				IsDone = true;
				return;

			}

			for (int i = 0; i < handlers.Length; ++i) {

				var handler = handlers[i];

				if (handler != null) {

					handler.Initialize();
					handler.RefreshPushes();

				}

			}

			IsDone = true;

		}

		#endregion

	}
}
