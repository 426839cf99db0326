/*
 * Maintenance step whose execution only completes; the serialized mode picks the progress part it
 * reports under, and Dispose disposes the injected Maintenance service.
 */
using System;
using UnityEngine;
using Selrolor.Zombicide.Loading.Progress;
using Selrolor.Zombicide.Constants;
using Selrolor.Playlive.Services;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Loading {
	public class MaintenanceLoaderHandler : LoaderHandler, IDisposable {

		private enum Mode {
			Direct,
			File
		}

		private static readonly int[] ALLOWED_NETWORK_EXCEPTION_STATUSE_CODES_FOR_DIRECT_MODE = new int[] { 403, 404 };



		#region Inspector

		[Zenject.Inject]
		private Maintenance maintenance;

		[UnityEngine.SerializeField]
		private Mode mode;

		#endregion


		#region Progress

		protected override LoaderProgressPartInformation LoaderProgressPartGetInformation() {

			// Direct reports the direct maintenance part; File, the only other mode, reports the
			// file part.
			return mode == Mode.Direct ? ConstantsLoading.PART_05_MAINTENANCE_DIRECT : ConstantsLoading.PART_08_MAINTENANCE_FILE;

		}

		#endregion



		#region Methods

		public void Dispose() {

			IsDone = false;

			if (maintenance != null) {

				maintenance.Dispose();

			}

		}

		protected override void Execution() {

			Done();

		}

		#endregion

	}
}
