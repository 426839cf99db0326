/*
 * Preloads asset packs from Resources into the shared asset cache during loading, and removes them
 * again on Dispose. The coroutine loads the configured paths one at a time and reports progress by
 * hand, because automatic tracking is turned off. It stops with a restart request at the first
 * path that yields no AssetPack. Packs added so far are kept in loadedAssetPacks so that Dispose
 * can take their assets back out of the cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Zombicide.AssetBundles;
using UnityEngine;
using Zenject;
using FenvaLin;

namespace Selrolor.Zombicide.Loading
{
	public class AssetPackPreloaderLoaderHandler : GenericProgressiveLoaderHandler, IDisposable
	{
		[SerializeField]
		private string[] assetPacksPaths;

		[Inject]
		private AssetCache assetCache;

		private Coroutine executionCoroutine;

		private List<AssetPack> loadedAssetPacks;

		protected override bool LoaderProgressPartGetAutoTracking()
		{
			return false;
		}

		public void Dispose()
		{
			IsDone = false;
			LoaderProgressPartStopTrackingProgress();
			if (executionCoroutine != null)
			{
				StopCoroutine(executionCoroutine);
				executionCoroutine = null;
			}
			if (assetCache != null && loadedAssetPacks != null)
			{
				foreach (AssetPack assetPack in loadedAssetPacks)
				{
					assetCache.RemoveAsset(assetPack.GetAssets());
				}
				loadedAssetPacks = null;
			}
		}

		protected override void Execution()
		{
			if (assetCache != null)
			{
				executionCoroutine = StartCoroutine(ExecutionCoroutine());
			}
			else
			{
				// Without a cache there is nowhere to put the packs, so the run requests a restart
				// instead of calling Done.
				ProjectRestarter.RequestRestart(new NullReferenceException("Asset cache manager is not defined"));
			}
		}

		private IEnumerator ExecutionCoroutine()
		{
			LoaderProgressPartSetProgress(0f);
			loadedAssetPacks = new List<AssetPack>(assetPacksPaths.Length);
			for (int i = 0; i < assetPacksPaths.Length; i++)
			{
				string assetPackPath = assetPacksPaths[i];
				ResourceRequest assetPackRequest = UnityEngine.Resources.LoadAsync<AssetPack>(assetPackPath);
				yield return assetPackRequest;
				AssetPack loadedAssetPack = assetPackRequest.asset as AssetPack;
				if (loadedAssetPack != null)
				{
					loadedAssetPacks.Add(loadedAssetPack);
					assetCache.AddAsset(loadedAssetPack.GetAssets());
				}
				else
				{
					// Packs loaded before the missing one stay in the cache and in
					// loadedAssetPacks until Dispose.
					ProjectRestarter.RequestRestart(new InvalidOperationException(string.Format("Asset pack {{{0}}} was not found", assetPackPath)));
					yield break;
				}
				// With four paths, progress goes 0.25, 0.5, 0.75 and then 1. With no paths the
				// loop is skipped and progress goes straight from 0 to 1.
				LoaderProgressPartSetProgress((float)(i + 1) / assetPacksPaths.Length);
			}
			LoaderProgressPartSetProgress(1f);
			executionCoroutine = null;
			Done();
		}

		private void OnDestroy()
		{
			Dispose();
		}
	}
}
