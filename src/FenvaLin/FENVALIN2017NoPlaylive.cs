/*
 * Builds paths to asset bundle files in an "AssetBundles" folder under Unity's persistent data
 * path, and checks whether a named bundle file exists there.
 */
using System.IO;
using UnityEngine;

namespace FenvaLin
{
    // Offline: the bundle files kept on the device; nothing is downloaded.
    public static class FENVALIN2017NoPlaylive
    {
        private const string ASSET_BUNDLES_FOLDER = "AssetBundles";

        public static string AssetBundlesPath
        {
            get { return Path.Combine(Application.persistentDataPath, ASSET_BUNDLES_FOLDER); }
        }

        public static string GetAssetBundlePath(string assetBundleName)
        {
            return Path.Combine(AssetBundlesPath, assetBundleName);
        }

        public static bool IsAssetBundleExist(string assetBundleName)
        {
            // A null or empty name returns false without touching the file system.
            return !string.IsNullOrEmpty(assetBundleName) && File.Exists(GetAssetBundlePath(assetBundleName));
        }
    }
}
