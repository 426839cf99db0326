/*
 * Sends the player to the game's store page and then closes the application, so an update from the
 * store page replaces the running build.
 */
using UnityEngine;
using Selrolor.Authentication;
using Selrolor.Zombicide.Types;
using Zenject;
using Selrolor.Zombicide.Services.PlayliveSDK;
using Selrolor.Zombicide.Services;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Support {
	public class AppStoreUpdateAppAction : BasicAction {
		public AppStoreUpdateAppAction() {}

		/// <summary>
		/// The store address is fixed in code, not read from configuration.
		/// </summary>
		private string GetUpdateUri() {
			return "https://play.google.com/store/apps/details?id=com.rentabex.zombicide";
		}

		protected override void Execution() {
			string uri = GetUpdateUri();
			Application.OpenURL(uri);
			// Quitting right after OpenURL leaves the store page in front; in the editor
			// Application.Quit does nothing.
			Application.Quit();
		}
	}
}
