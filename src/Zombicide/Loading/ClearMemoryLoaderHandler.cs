/*
 * Frees memory on loads that follow a restart and does nothing on the first load. Dispose marks
 * the handler as restarted and collects garbage at once. The next Execution then unloads every
 * asset bundle, collects again and waits for Unity to unload unused assets before it calls Done.
 */
using System;
using System.Collections;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Loading.Progress;
using FenvaLin;
using FenvaLin.ResourcesManagement;
using UnityEngine;

namespace Selrolor.Zombicide.Loading
{
	public class ClearMemoryLoaderHandler : LoaderHandler, IDisposable
	{
		private bool isRestarted;

		private void ClearMemory()
		{
			// WaitForPendingFinalizers lets the finalizers queued by this collection run before
			// the method returns.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		protected override LoaderProgressPartInformation LoaderProgressPartGetInformation()
		{
			return ConstantsLoading.PART_03_CLEARMEMORY;
		}

		public void Dispose()
		{
			IsDone = false;
			isRestarted = true;
			ClearMemory();
		}

		protected override void Execution()
		{
			if (isRestarted)
			{
				StartCoroutine(ExecutionCoroutine());
			}
			else
			{
				Done();
			}
		}

		private IEnumerator ExecutionCoroutine()
		{
			if (isRestarted && Singleton<AssetBundleManager>.Instance != null)
			{
				Singleton<AssetBundleManager>.Instance.UnloadAllAssetBundles();
			}
			ClearMemory();
			if (isRestarted)
			{
				yield return UnityEngine.Resources.UnloadUnusedAssets();
			}
			Done();
		}
	}
}
