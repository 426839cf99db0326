/*
 * Loading step that runs the FilesLoading coroutine and completes on success, or requests a
 * project restart with the reported error. Progress is tracked automatically from the group
 * downloader. Dispose stops the downloaders and progress tracking.
 */
using System;
using UnityEngine;
using FenvaLin.Loaders.Behaviours;

namespace Selrolor.Zombicide.Loading {
	public class FENVALINFilesLoadingLoaderHandler : GenericProgressiveLoaderHandler, IDisposable {

		#region Inspector

		[UnityEngine.SerializeField]
		private FilesLoading filesLoading;

		#endregion



		protected override float LoaderProgressPartGetAutoTrackingProgress() {
			// Once done, progress reads as full regardless of the downloader.
			if (IsDone) {
				return 1;
			}
			// Until FilesLoading and its group downloader exist, progress reads as 0.
			return filesLoading != null && filesLoading.groupDownloader != null ? filesLoading.groupDownloader.DownloadProgress : 0;
		}

		#region Methods

		public void Dispose() {

			IsDone = false;

			if (filesLoading != null && filesLoading.groupDownloader != null) {

				filesLoading.groupDownloader.StopDownloaders();
				LoaderProgressPartStopTrackingProgress();
			}

		}

		protected override void Execution() {

			if (filesLoading != null) {

				StartCoroutine(filesLoading.LoadingProcess((lb) => {

						Done();

					}, (lb, e) => {

						ProjectRestarter.RequestRestart(e);

					}
				));

			} else {

				ProjectRestarter.RequestRestart(new NullReferenceException("Files loading is not defined"));

			}

		}

		#endregion

	}
}
