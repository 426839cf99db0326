/*
 * Loading step that empties DownloadedSpreadsheetData and forces a full garbage collection, both
 * when it executes and when it is disposed, and reports under the static data memory clear
 * progress part.
 */
using System;
using UnityEngine;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Progress;
using FenvaLin.ResourcesManagement;

namespace Selrolor.Zombicide.Loading {
	public class FENVALINClearSpreadsheetDataLoaderHandler : LoaderHandler, IDisposable {

		public FENVALINClearSpreadsheetDataLoaderHandler() {

		}

		private void ClearMemory() {
			DownloadedSpreadsheetData.ClearData();
			// Collecting and then waiting for finalizers frees the cleared data before Done lets
			// loading move on.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		#region Progress
		protected override LoaderProgressPartInformation LoaderProgressPartGetInformation() {

			return ConstantsLoading.PART_13_STATICDATAMEMORYCLEAR;

		}

		#endregion

		#region Methods

		public void Dispose() {

			IsDone = false;

			ClearMemory();

		}

		protected override void Execution() {

			ClearMemory();

			Done();

		}

		#endregion

	}
}
