using FenvaLin.ResourcesManagement;

namespace FenvaLin
{
    /// <summary>
    /// Resources management utilities
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Whether the asset bundles manifest of the platform is loaded
        /// </summary>
        public static bool IsPlatformManifestLoaded()
        {
            AssetBundleManager manager = Singleton<AssetBundleManager>.Instance;
            return manager != null && manager.IsManifestLoaded;
        }
    }
}
