/*
 * Reports whether the shared AssetBundleManager exists and has its manifest loaded.
 */
using FenvaLin.ResourcesManagement;

namespace FenvaLin
{
    public static class Utility
    {
        public static bool IsPlatformManifestLoaded()
        {
            AssetBundleManager manager = Singleton<AssetBundleManager>.Instance;
            return manager != null && manager.IsManifestLoaded;
        }
    }
}
