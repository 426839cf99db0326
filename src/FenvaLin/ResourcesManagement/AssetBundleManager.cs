using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace FenvaLin.ResourcesManagement
{
    /// <summary>
    /// Loads, keeps and unloads the asset bundles of the device (offline: the bundle files under FENVALIN2017NoPlaylive.AssetBundlesPath)
    /// </summary>
    public class AssetBundleManager : Singleton<AssetBundleManager>
    {
        private readonly Dictionary<string, LoadedAssetBundle> loadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();

        private readonly Dictionary<string, string> loadingErrors = new Dictionary<string, string>();

        /// <summary>
        /// Whether the manifest of the platform's bundles is known (offline: the bundles on the device have no dependencies listed)
        /// </summary>
        public bool IsManifestLoaded { get; private set; }

        private void Awake()
        {
            this.IsManifestLoaded = true;
        }

        /// <summary>
        /// Gets the name of the bundle variant to use for a bundle name (no variants here: the name itself)
        /// </summary>
        public string RemapVariantName(string assetBundleName)
        {
            return assetBundleName;
        }

        /// <summary>
        /// Adds to the list the bundles that a bundle depends on (the bundles on the device list none)
        /// </summary>
        public void GetAssetBundleDependencies(string assetBundleName, ref List<string> assetBundleDependencies)
        {
        }

        /// <summary>
        /// Whether the bundle is loaded
        /// </summary>
        public bool IsAssetBundleLoaded(string assetBundleName)
        {
            return assetBundleName != null && this.loadedAssetBundles.ContainsKey(assetBundleName);
        }

        /// <summary>
        /// Loads a bundle from its file on the device; a failure is kept as the bundle's loading error
        /// </summary>
        public void LoadAssetBundle(string assetBundleName, bool isLoadingAssetBundleManifest)
        {
            this.LoadAssetBundle(assetBundleName, null, true);
        }

        /// <summary>
        /// Loads a bundle from its file on the device, first written with the given content when there is one
        /// </summary>
        public void LoadAssetBundle(string assetBundleName, byte[] content, bool skipIfLoaded)
        {
            if (string.IsNullOrEmpty(assetBundleName))
            {
                return;
            }

            LoadedAssetBundle loaded;
            if (this.loadedAssetBundles.TryGetValue(assetBundleName, out loaded))
            {
                if (skipIfLoaded)
                {
                    loaded.ReferencedCount++;
                    return;
                }

                this.UnloadAssetBundle(assetBundleName, false);
            }

            this.loadingErrors.Remove(assetBundleName);

            AssetBundle assetBundle = null;
            try
            {
                if (content != null)
                {
                    Directory.CreateDirectory(FENVALIN2017NoPlaylive.AssetBundlesPath);
                    File.WriteAllBytes(FENVALIN2017NoPlaylive.GetAssetBundlePath(assetBundleName), content);
                }

                if (FENVALIN2017NoPlaylive.IsAssetBundleExist(assetBundleName))
                {
                    assetBundle = AssetBundle.LoadFromFile(FENVALIN2017NoPlaylive.GetAssetBundlePath(assetBundleName));
                }
                else
                {
                    this.loadingErrors[assetBundleName] = string.Format("Asset bundle {{{0}}} not found", assetBundleName);
                    return;
                }
            }
            catch (Exception e)
            {
                this.loadingErrors[assetBundleName] = string.Format("Asset bundle {{{0}}} failed to load: {1}", assetBundleName, e.Message);
                return;
            }

            if (assetBundle == null)
            {
                this.loadingErrors[assetBundleName] = string.Format("Asset bundle {{{0}}} is not a valid asset bundle", assetBundleName);
                return;
            }

            this.loadedAssetBundles[assetBundleName] = new LoadedAssetBundle(assetBundle);
        }

        /// <summary>
        /// Gets a loaded bundle; null with an error when it failed or does not exist, null without one while it is loading
        /// </summary>
        public LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            error = null;
            if (assetBundleName == null)
            {
                error = "Asset bundle name is not defined";
                return null;
            }

            if (this.loadingErrors.TryGetValue(assetBundleName, out error))
            {
                return null;
            }

            LoadedAssetBundle bundle;
            if (!this.loadedAssetBundles.TryGetValue(assetBundleName, out bundle))
            {
                if (!FENVALIN2017NoPlaylive.IsAssetBundleExist(assetBundleName))
                {
                    error = string.Format("Asset bundle {{{0}}} not found", assetBundleName);
                }
                return null;
            }

            return bundle;
        }

        /// <summary>
        /// Starts loading an asset from a bundle
        /// </summary>
        public AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
        {
            this.LoadAssetBundle(assetBundleName, false);
            return new AssetBundleLoadAssetOperation(this, assetBundleName, assetName, type);
        }

        /// <summary>
        /// Starts loading a scene from a bundle
        /// </summary>
        public AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
        {
            this.LoadAssetBundle(assetBundleName, false);
            return new AssetBundleLoadLevelOperation(this, assetBundleName, levelName, isAdditive);
        }

        /// <summary>
        /// Releases one load of a bundle; unloads it when no load is left or when forced
        /// </summary>
        public void UnloadAssetBundle(string assetBundleName, bool unloadAllLoadedObjects)
        {
            this.loadingErrors.Remove(assetBundleName ?? string.Empty);

            LoadedAssetBundle bundle;
            if (assetBundleName == null || !this.loadedAssetBundles.TryGetValue(assetBundleName, out bundle))
            {
                return;
            }

            if (--bundle.ReferencedCount > 0 && !unloadAllLoadedObjects)
            {
                return;
            }

            bundle.AssetBundle.Unload(unloadAllLoadedObjects);
            this.loadedAssetBundles.Remove(assetBundleName);
        }

        /// <summary>
        /// Unloads every bundle and forgets the loading errors
        /// </summary>
        public void UnloadAllAssetBundles()
        {
            foreach (LoadedAssetBundle bundle in this.loadedAssetBundles.Values)
            {
                bundle.AssetBundle.Unload(true);
            }

            this.loadedAssetBundles.Clear();
            this.loadingErrors.Clear();
        }
    }
}
