/*
 * Loading step that publishes the resolved ResourcesInitializer on PlayliveManager and turns its
 * out-of-space event into a project restart that carries a NotEnoughFreeSpaceException; Dispose
 * clears the static and unsubscribes again.
 */
using System;
using FenvaLin;
using FenvaLin.ResourcesManagement;
using Selrolor.Resources;
using Zenject;

namespace Selrolor.Zombicide.Loading {
	public class FENVALINAssetBundleManagerInitializerLoaderHandler : LoaderHandler, IDisposable {

		public void Dispose() {

			IsDone = false;

			PlayliveManager.ResourcesInitializer = null;
			
			if (Singleton<PlayliveManager>.Instance != null) {

				Singleton<PlayliveManager>.Instance.OnNoFreeSpaceOnDevice -= OnNoFreeSpaceOnDevice;

			}

		}

		protected override void Execution() {

			// TryResolve gives null when no ResourcesInitializer is bound, and the step still
			// completes.
			PlayliveManager.ResourcesInitializer = ZenjectLocator.Container.TryResolve<ResourcesInitializer>();

			if (Singleton<PlayliveManager>.Instance != null) {

				Singleton<PlayliveManager>.Instance.OnNoFreeSpaceOnDevice += OnNoFreeSpaceOnDevice;

			}

			Done();
        }

		/// <summary>
		/// Receives the size of the item being stored and the space left, both as ulong byte
		/// counts.
		/// </summary>
		private void OnNoFreeSpaceOnDevice(ulong currentItemSize, ulong spaceAvailable) {

			ProjectRestarter.RequestRestart(new NotEnoughFreeSpaceException(currentItemSize, spaceAvailable));

		}
		
	}
}
