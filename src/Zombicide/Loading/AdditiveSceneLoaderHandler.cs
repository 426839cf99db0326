/*
 * Loads one configured scene additively through the ZenjectSceneLoader of the active scene, and
 * calls Done once Unity reports that the load has finished. If the active scene is not loaded, has
 * no container, or its container cannot resolve a loader, no load starts and Done is called at
 * once.
 */
using System;
using System.Collections;
using Selrolor.Zombicide.Constants;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Selrolor.Zombicide.Loading
{
	public class AdditiveSceneLoaderHandler : LoaderHandler
	{
		[SerializeField]
		private ConstantsScenes.Scene sceneToLoad;

		[Inject]
		private ProjectLoader projectLoader;

		public void Dispose()
		{
			IsDone = false;
			// Dispose clears the scene choice and its extra bindings from the shared container, so
			// the next run starts without them.
			ZenjectLocator.Container.UnbindId<string>("scene_to_load_id");
			ZenjectLocator.Container.UnbindId<Action<DiContainer>>("scene_to_load_extra_bindings");
		}

		protected override void Execution()
		{
			StartCoroutine(ExecutionCoroutine());
		}

		private IEnumerator ExecutionCoroutine()
		{
			ZenjectSceneLoader zenjectSceneLoader = null;
			Scene currentScene = SceneManager.GetActiveScene();
			if (currentScene.isLoaded)
			{
				DiContainer container = ZenjectLocator.GetContainer(currentScene);
				if (container != null)
				{
					zenjectSceneLoader = container.TryResolve<ZenjectSceneLoader>();
				}
			}
			AsyncOperation loading = zenjectSceneLoader != null ? zenjectSceneLoader.LoadSceneAsync(ConstantsScenes.GetSceneName(sceneToLoad), LoadSceneMode.Additive) : null;
			if (loading != null)
			{
				while (!loading.isDone)
				{
					yield return null;
				}
			}
			Done();
		}
	}
}
