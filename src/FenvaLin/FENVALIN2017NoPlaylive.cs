using System.IO;
using UnityEngine;

namespace FenvaLin
{
    /// <summary>
    /// Offline ("NoPlaylive") source of the asset bundles: the bundle files kept on the device, nothing is downloaded
    /// </summary>
    public static class FENVALIN2017NoPlaylive
    {
        private const string ASSET_BUNDLES_FOLDER = "AssetBundles";

        /// <summary>
        /// Gets the folder holding the asset bundle files
        /// </summary>
        public static string AssetBundlesPath
        {
            get { return Path.Combine(Application.persistentDataPath, ASSET_BUNDLES_FOLDER); }
        }

        /// <summary>
        /// Gets the file path of an asset bundle
        /// </summary>
        public static string GetAssetBundlePath(string assetBundleName)
        {
            return Path.Combine(AssetBundlesPath, assetBundleName);
        }

        /// <summary>
        /// Whether the file of an asset bundle is on the device
        /// </summary>
        public static bool IsAssetBundleExist(string assetBundleName)
        {
            return !string.IsNullOrEmpty(assetBundleName) && File.Exists(GetAssetBundlePath(assetBundleName));
        }
    }
}
