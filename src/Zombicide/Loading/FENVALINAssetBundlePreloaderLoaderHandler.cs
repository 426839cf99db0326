/*
 * Loading step that loads a configured list of asset bundles through AssetBundleManager in a
 * coroutine, can then load every asset in them, and sets progress by hand: the first half of the
 * bar covers bundles and the second half covers assets. Names are remapped to variants and all
 * loads are started at once, then polled frame by frame. Any load error requests a project restart
 * instead of completing. Dispose stops the coroutine, drops the preloaded assets and unloads each
 * bundle it collected.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using FenvaLin;
using FenvaLin.ResourcesManagement;
using Selrolor.Zombicide.Constants;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.Services;

namespace Selrolor.Zombicide.Loading {
	public class FENVALINAssetBundlePreloaderLoaderHandler : GenericProgressiveLoaderHandler, IDisposable {

		#region Inspector

		[UnityEngine.SerializeField]
		private string[] assetBundlesNames;

		[UnityEngine.SerializeField]
		private bool preloadAssets = false;
		
		#endregion

		private Coroutine executionCoroutine;

		private List<LoadedAssetBundle> loadedAssetBundles;

		private List<UnityEngine.Object> preloadedAssets;
		


		/// <summary>
		/// Progress is pushed explicitly from the coroutine instead of being polled.
		/// </summary>
		protected override bool LoaderProgressPartGetAutoTracking() {
			return false;
		}

		#region Methods

		public void Dispose() {

			IsDone = false;

			LoaderProgressPartStopTrackingProgress();

			if (executionCoroutine != null) {

				StopCoroutine(executionCoroutine);
				executionCoroutine = null;

			}

			preloadedAssets = null;

			// Bundles are unloaded only while the manager still exists; otherwise the list is left
			// as it is.
			if (loadedAssetBundles != null && FenvaLin.Singleton<AssetBundleManager>.Instance != null) {

				foreach (var loadedAssetBundle in loadedAssetBundles) {

					if (loadedAssetBundle.AssetBundle != null) {

						FenvaLin.Singleton<AssetBundleManager>.Instance.UnloadAssetBundle(loadedAssetBundle.AssetBundle.name, true);

					}

				}

				loadedAssetBundles = null;

			}

		}

		protected override void Execution() {

			if (FenvaLin.Singleton<AssetBundleManager>.Instance != null) {

				executionCoroutine = StartCoroutine(ExecutionCoroutine());

			} else {

				ProjectRestarter.RequestRestart(new NullReferenceException("Asset bundle manager is not defined"));

			}

		}

		IEnumerator ExecutionCoroutine() {
			
			LoaderProgressPartSetProgress(0);

			// Start loading all assets bundles...
			var assetBundlesVariantsNames = assetBundlesNames.Select((assetBundleName) => FenvaLin.Singleton<AssetBundleManager>.Instance.RemapVariantName(assetBundleName));
			// The remapped names are copied into a list so it can shrink as bundles arrive.
			var loadingAssetBundlesVariants = assetBundlesVariantsNames.ToList();
			
			foreach (var assetBundleVarianName in loadingAssetBundlesVariants) {

				FenvaLin.Singleton<AssetBundleManager>.Instance.LoadAssetBundle(assetBundleVarianName, false);

			}

			// ...and wait until they all finished
			loadedAssetBundles = new List<LoadedAssetBundle>(loadingAssetBundlesVariants.Count);

			// Always checks the last pending name and removes it once loaded; otherwise it yields
			// a frame and checks the same name again, so bundles are collected in reverse order.
			while (loadingAssetBundlesVariants.Count > 0) {

				int i = loadingAssetBundlesVariants.Count - 1;

				var assetBundleVarianName = loadingAssetBundlesVariants[i];

				string error = null;
				var assetBundle = FenvaLin.Singleton<AssetBundleManager>.Instance.GetLoadedAssetBundle(assetBundleVarianName, out error);

				if (string.IsNullOrEmpty(error)) {

					if (assetBundle != null) {

						loadedAssetBundles.Add(assetBundle);
						loadingAssetBundlesVariants.RemoveAt(i);

					} else { // Just wait another frame until all async loading operations will be finished

						yield return null;

					}

				} else {

					// The handle is cleared before the restart request so Dispose does not try to
					// stop this coroutine.
					executionCoroutine = null;

					ProjectRestarter.RequestRestart(new InvalidOperationException(error));

					yield break;

				}

				// Example with 3 bundles: after the first arrives, progress is 1 / (2 + 1) / 2 ≈
				// 0.17; after all three it is 0.5.
				LoaderProgressPartSetProgress(loadedAssetBundles.Count / (float)(loadingAssetBundlesVariants.Count  + loadedAssetBundles.Count) / 2f);

			}

			// Load assets...
			if (preloadAssets) {
				
				preloadedAssets = new List<UnityEngine.Object>();

				for (int i = 0; i < loadedAssetBundles.Count; ++i) {

					var loadedAssetBundle = loadedAssetBundles[i];

					var assetBundleRequest = loadedAssetBundle.AssetBundle.LoadAllAssetsAsync();
					// Yielding the request resumes the coroutine once the asynchronous asset load
					// completes.
					yield return assetBundleRequest;

					preloadedAssets.AddRange(assetBundleRequest.allAssets);

					// Example with 4 bundles: after the second, progress is 0.5 + (2 / 4) / 2 =
					// 0.75.
					LoaderProgressPartSetProgress(0.5f + ((i + 1) / (float)loadedAssetBundles.Count) / 2f);

				}

			}
			
			LoaderProgressPartSetProgress(1);

			executionCoroutine = null;

			Done();

		}

		#endregion

		/// <summary>
		/// Destroying the component runs the same cleanup as Dispose.
		/// </summary>
		void OnDestroy() {
			Dispose();
		}
	}
}
