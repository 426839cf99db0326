/*
 * Keeps asset bundles that are read from files on the device, gives each one a reference count,
 * and records a load error for each bundle name that fails. LoadAssetBundle can first write
 * supplied bytes to the bundle's path and then loads that file. A failure is stored in
 * loadingErrors and is not thrown. GetLoadedAssetBundle reads both dictionaries to report whether
 * a bundle failed, is loaded or is still pending. LoadAssetAsync and LoadLevelAsync load the
 * bundle at once and then wrap it in an operation object that reads it back through this manager.
 * UnloadAssetBundle lowers the count and frees the bundle when the count reaches zero or when all
 * of its objects are to be unloaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace FenvaLin.ResourcesManagement
{
    public class AssetBundleManager : Singleton<AssetBundleManager>
    {
        /// <summary>
        /// Maps a bundle name to its open AssetBundle and that bundle's reference count.
        /// </summary>
        private readonly Dictionary<string, LoadedAssetBundle> loadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();

        /// <summary>
        /// Maps a bundle name to the message from its last failed load. A new load attempt and any
        /// unload remove the entry.
        /// </summary>
        private readonly Dictionary<string, string> loadingErrors = new Dictionary<string, string>();

        // Offline there is no manifest to load.
        public bool IsManifestLoaded { get; private set; }

        private void Awake()
        {
            this.IsManifestLoaded = true;
        }

        /// <summary>
        /// Returns the name as it is, because no variant remapping is done.
        /// </summary>
        public string RemapVariantName(string assetBundleName)
        {
            return assetBundleName;
        }

        // The bundles on the device list none.
        public void GetAssetBundleDependencies(string assetBundleName, ref List<string> assetBundleDependencies)
        {
        }

        public bool IsAssetBundleLoaded(string assetBundleName)
        {
            return assetBundleName != null && this.loadedAssetBundles.ContainsKey(assetBundleName);
        }

        /// <summary>
        /// Ignores isLoadingAssetBundleManifest. It loads from disk with no bytes and with
        /// skipIfLoaded set, so a second call for a bundle that is already loaded only raises its
        /// reference count.
        /// </summary>
        public void LoadAssetBundle(string assetBundleName, bool isLoadingAssetBundleManifest)
        {
            this.LoadAssetBundle(assetBundleName, null, true);
        }

        /// <summary>
        /// Does nothing for a null or empty name. When content is not null, it replaces the file on
        /// disk before loading. For a bundle that is already loaded, skipIfLoaded true adds one
        /// reference, and false closes the bundle and loads it again.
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

                // Unload(false) closes the bundle but keeps the objects already taken from it, so
                // the same name can be loaded again below.
                loaded.AssetBundle.Unload(false);
                this.loadedAssetBundles.Remove(assetBundleName);
            }

            // Removes the error from any earlier attempt, so an old message cannot hide the result
            // of this one.
            this.loadingErrors.Remove(assetBundleName);

            AssetBundle assetBundle = null;
            try
            {
                if (content != null)
                {
                    Directory.CreateDirectory(FENVALIN2017NoPlaylive.AssetBundlesPath);
                    File.WriteAllBytes(FENVALIN2017NoPlaylive.GetAssetBundlePath(assetBundleName), content);
                }

                // Checks for the file after the optional write, so bytes that were just written
                // are loaded at once.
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

            // LoadFromFile gives null for a file it cannot read as a bundle, and this is recorded
            // as a separate error from a missing file.
            if (assetBundle == null)
            {
                this.loadingErrors[assetBundleName] = string.Format("Asset bundle {{{0}}} is not a valid asset bundle", assetBundleName);
                return;
            }

            this.loadedAssetBundles[assetBundleName] = new LoadedAssetBundle(assetBundle);
        }

        // Null with an error when it failed or does not exist, null without one while it is loading.
        public LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            error = null;
            if (assetBundleName == null)
            {
                error = "Asset bundle name is not defined";
                return null;
            }

            // A recorded error comes before every other check, so a bundle that failed reports
            // that failure until it is loaded again or unloaded.
            if (this.loadingErrors.TryGetValue(assetBundleName, out error))
            {
                return null;
            }

            LoadedAssetBundle bundle;
            if (!this.loadedAssetBundles.TryGetValue(assetBundleName, out bundle))
            {
                // A bundle that is neither loaded nor on disk gets an error. A bundle that is on
                // disk but not loaded returns null with no error.
                if (!FENVALIN2017NoPlaylive.IsAssetBundleExist(assetBundleName))
                {
                    error = string.Format("Asset bundle {{{0}}} not found", assetBundleName);
                }
                return null;
            }

            return bundle;
        }

        public AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
        {
            // Loads synchronously through the two-argument overload, so a repeat request for the
            // same name adds a reference.
            this.LoadAssetBundle(assetBundleName, false);
            return new AssetBundleLoadAssetOperation(this, assetBundleName, assetName, type);
        }

        public AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
        {
            this.LoadAssetBundle(assetBundleName, false);
            return new AssetBundleLoadLevelOperation(this, assetBundleName, levelName, isAdditive);
        }

        public void UnloadAssetBundle(string assetBundleName, bool unloadAllLoadedObjects)
        {
            // Uses the empty string in place of a null name because Dictionary.Remove throws on a
            // null key. The stored error is cleared even when the bundle is not loaded.
            this.loadingErrors.Remove(assetBundleName ?? string.Empty);

            LoadedAssetBundle bundle;
            if (assetBundleName == null || !this.loadedAssetBundles.TryGetValue(assetBundleName, out bundle))
            {
                return;
            }

            // With a count of 2, one call leaves the bundle loaded with 1. The next call reaches 0
            // and unloads it. unloadAllLoadedObjects true unloads the bundle whatever the count.
            if (--bundle.ReferencedCount > 0 && !unloadAllLoadedObjects)
            {
                return;
            }

            bundle.AssetBundle.Unload(unloadAllLoadedObjects);
            this.loadedAssetBundles.Remove(assetBundleName);
        }

        public void UnloadAllAssetBundles()
        {
            // Unload(true) also destroys every object taken from each bundle, and then both
            // dictionaries are emptied.
            foreach (LoadedAssetBundle bundle in this.loadedAssetBundles.Values)
            {
                bundle.AssetBundle.Unload(true);
            }

            this.loadedAssetBundles.Clear();
            this.loadingErrors.Clear();
        }
    }
}
