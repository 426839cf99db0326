/*
 * Base for components that load one Unity asset by path once the scene has finished loading. Start
 * waits on a SceneLoader, taken from injection or from the container found for this object, then
 * asks the subclass for the path and asset type, loads via AssetBundleHelpers and hands over to
 * OnAfterAssetLoaded. Subclasses read the result from Asset.
 */
using System;
using System.Collections;
using UnityEngine;
using Zenject;
using Selrolor.Zombicide.Loading;
using Selrolor.Zombicide.Types;

namespace Selrolor.Zombicide.AssetBundles
{
    public abstract class AssetBundleAssetLoader : MonoBehaviour
	{
		private const bool regularLoading = true;

        /// <summary>
        /// Optional, so the component also works where Zenject has no SceneLoader bound; Start then
        /// tries the container found for this object.
        /// </summary>
        [NonSerialized, InjectOptional]
		private SceneLoader sceneLoader;

        /// <summary>
        /// Set once by Start; null if the path was empty or loading failed.
        /// </summary>
        protected UnityEngine.Object Asset { get; private set; }

        protected abstract System.Type GetAssetType();

        protected abstract string GetAssetPath();

        protected abstract void OnAfterAssetLoaded();

        /// <summary>
        /// Unity runs an IEnumerator Start as a coroutine, so the waiting loop below spreads across
        /// frames without blocking.
        /// </summary>
        private IEnumerator Start()
        {
            if (null == sceneLoader)
            {
                DiContainer diContainer = ZenjectLocator.GetContainer(this);

                if (diContainer != null)
                {
                    sceneLoader = diContainer.TryResolve<SceneLoader>();
                }
            }

            if (null != sceneLoader)
            {
				// Yields one frame at a time until the loader reports done, so assets are
				// requested only after scene loading completes; with no loader found, loading
				// starts on the first frame.
				while (!sceneLoader.IsDone)
				{
					yield return null;
				}

			}

            string assetPath = GetAssetPath();

            // An empty path ends the coroutine quietly, leaving Asset null and skipping the
            // callback.
            if (string.IsNullOrEmpty(assetPath))
            {
                yield break;
            }

            Asset = AssetBundleHelpers.LoadAsset(assetPath, GetAssetType());

            // Subclasses are called only with a non-null Asset, so their callback does not need to
            // handle a failed load.
            if (Asset != null)
            {
                OnAfterAssetLoaded();
            }
        }
    }
}
