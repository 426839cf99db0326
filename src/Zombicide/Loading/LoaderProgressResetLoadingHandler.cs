/*
 * Loading step that completes at once; its effect lies in Dispose, which clears the injected
 * LoaderProgress when one was injected.
 */
using System;
using Selrolor.Zombicide.Loading.Progress;

namespace Selrolor.Zombicide.Loading {
	public class LoaderProgressResetLoadingHandler : LoaderHandler, IDisposable {

		#region Inspector

		[Zenject.Inject]
		private LoaderProgress loaderProgress;

		#endregion



		#region Methods

		public void Dispose() {

			IsDone = false;

			if (loaderProgress != null) {

				loaderProgress.Clear();

			}

		}

		protected override void Execution() {

			Done();

		}

		#endregion

	}
}
