/*
 * Loading step that, unless a scene to load is already bound, looks for any mission with an active
 * mission pass transaction and then binds "RewardScene" under scene_to_load_id before completing.
 * Dispose unbinds that id.
 */
using System;
using System.Linq;
using UnityEngine;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.Loading {
	public class MissionRewardLoaderHandler : LoaderHandler, IDisposable {

		#region Properties

		private Selrolor.Zombicide.Backend.AutoSaves.IBackendAutoSave AutoSave {

			get {

				return Singleton<Selrolor.Zombicide.Backend.BackendManager>.Instance.Data.AutoSave;

			}

		}

		#endregion



		#region Methods

		public void Dispose() {

			IsDone = false;

			Zenject.ZenjectLocator.Container.UnbindId<string>("scene_to_load_id");

		}

		protected override void Execution() {

			// Finish immediately if a scene to load is already set
			if (!IsDone) {

				string sceneToLoadId = Zenject.ZenjectLocator.Container.TryResolveId<string>("scene_to_load_id");

				if (!string.IsNullOrEmpty(sceneToLoadId)) {

					Done();

				}

			}

			// Without a BackendManager the step returns before Done, so it stays not done.
			if (IsDone ||
				Singleton<BackendManager>.Instance == null) {

				return;

			}

			if (!IsDone) {

				var passTransactions = Singleton<BackendManager>.Instance.Data.Missions.Values.Where(x => x.IsMissionPassTransactionActive).ToList();

				// Only whether such a transaction exists matters: the scene id is bound once,
				// however many there are.
				if (passTransactions != null && passTransactions.Count > 0) {

					Zenject.ZenjectLocator.Container.Bind<string>().WithId("scene_to_load_id").FromInstance("RewardScene");

				}

				Done();

			}

		}

		#endregion

	}
}
